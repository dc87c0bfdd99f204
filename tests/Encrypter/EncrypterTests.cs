/*
 * Exercises the encryption layer end to end. It covers the shared export value encrypter on
 * strings, numbers and dates, and the ObjectEncrypter that walks an object graph through marker
 * attributes and the IEncryptedObject name lists. It also round-trips PatientData through the
 * StandardEncrypter stream and installs a self-signed certificate into the current user's store.
 * The object test builds its expected values with fresh Aes.Encrypt calls, so it depends on the
 * determinism that the first test checks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Certificate;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Factory;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Encrypter
{
    public class EncrypterTests
    {
        /// <summary>
        /// Sample graph for ObjectEncrypter. Attributed members are encrypted, Nick is added only
        /// through GetEncryptedStringProperties, and Plain has neither, so the test can tell which
        /// rule applied to each member.
        /// </summary>
        public class Person : IEncryptedObject
        {
            [EncryptedString] public string Name { get; set; }
            [EncryptedString] public string Empty { get; set; }
            [EncryptedDate] public string Born { get; set; }
            [EncryptedObject] public Person Partner { get; set; }
            [EncryptedList] public Collection<string> Tags { get; set; }
            [EncryptedList] public List<string> Notes { get; set; }
            [EncryptedList] public List<Person> Children { get; set; }
            public string Nick { get; set; }
            public string Plain { get; set; }

            public IEnumerable<string> GetEncryptedStringProperties() { return new[] { nameof(Nick) }; }

            public IEnumerable<string> GetEncryptedDateProperties() { return Enumerable.Empty<string>(); }
        }

        /// <summary>
        /// One instance is shared by every test, and because its output is deterministic, expected
        /// cipher text can be recomputed with it instead of being stored.
        /// </summary>
        private static readonly IValueEncrypter Aes = EncrypterFactory.GetExportEncrypter();

        [Fact]
        public void Aes_value_encrypter_round_trips_values_and_dates()
        {
            var encrypted = Aes.Encrypt("Müller, 120/80");

            Assert.NotEqual("Müller, 120/80", encrypted);
            // Encrypting the same text twice must give the same result; the ObjectEncrypter test
            // relies on this to build its expectations.
            Assert.Equal(encrypted, Aes.Encrypt("Müller, 120/80"));
            Assert.Equal("Müller, 120/80", Aes.Decrypt(encrypted));
            // Non-string values are encrypted as text, so decrypting yields the string form, not a
            // double.
            Assert.Equal("12.5", Aes.Decrypt(Aes.Encrypt(12.5)));
            // Null and empty map to the empty string in both directions instead of throwing.
            Assert.Equal("", Aes.Encrypt<string>(null));
            Assert.Equal("", Aes.Decrypt(""));

            var date = new DateTime(2001, 2, 3, 4, 5, 6);
            var encryptedDate = Aes.EncryptDate(date.ToString());
            // EncryptDate stores the seconds since Constants.ReferenceDate, which a plain Decrypt
            // exposes; the cast to long drops fractions, which this date does not have.
            Assert.Equal(((long)(date - Constants.ReferenceDate).TotalSeconds).ToString(), Aes.Decrypt(encryptedDate));
            // DecryptDate turns the seconds back into a date string, and the test compares parsed
            // values, not text.
            Assert.Equal(date, DateTime.Parse(Aes.DecryptDate(encryptedDate)));
        }

        [Fact]
        public void ObjectEncrypter_transforms_exactly_the_marked_members()
        {
            var born = new DateTime(1980, 5, 6, 7, 8, 9);
            // A factory rather than one instance, so an untouched copy can be built after
            // decryption for comparison.
            Func<Person> make = () => new Person
            {
                Name = "Ann", Born = born.ToString(), Nick = "Annie", Plain = "plain",
                Partner = new Person { Name = "Bob" },
                Tags = new Collection<string> { "t1", "t2" },
                Notes = new List<string> { "n1" },
                Children = new List<Person> { new Person { Name = "Cid", Plain = "kid" } }
            };
            var person = make();
            var objectEncrypter = new ObjectEncrypter(Aes);

            // Encrypt changes the object in place, including nested objects and list elements.
            objectEncrypter.Encrypt(person);

            Assert.Equal(Aes.Encrypt("Ann"), person.Name);
            Assert.Equal(Aes.Encrypt("Annie"), person.Nick);
            Assert.Equal(Aes.EncryptDate(born.ToString()), person.Born);
            Assert.Equal(Aes.Encrypt("Bob"), person.Partner.Name);
            // Both the Collection<string> and the List<string> are replaced item by item.
            Assert.Equal(new[] { Aes.Encrypt("t1"), Aes.Encrypt("t2") }, person.Tags);
            Assert.Equal(new[] { Aes.Encrypt("n1") }, person.Notes);
            // Elements of a list of objects are recursed into, while their unmarked members stay
            // as they were.
            Assert.Equal(Aes.Encrypt("Cid"), person.Children[0].Name);
            Assert.Equal("plain", person.Plain);
            Assert.Equal("kid", person.Children[0].Plain);
            // Empty was never set, and null must stay null instead of becoming encrypted text.
            Assert.Null(person.Empty);

            objectEncrypter.Decrypt(person);

            var expected = make();
            Assert.Equal(expected.Name, person.Name);
            Assert.Equal(expected.Nick, person.Nick);
            // Born only has to parse to the same moment, since DecryptDate need not reproduce the
            // exact text it was given.
            Assert.Equal(born, DateTime.Parse(person.Born));
            Assert.Equal(expected.Partner.Name, person.Partner.Name);
            Assert.Equal(expected.Tags, person.Tags);
            Assert.Equal(expected.Notes, person.Notes);
            Assert.Equal(expected.Children[0].Name, person.Children[0].Name);
        }

        [Fact]
        public void StandardEncrypter_writes_an_encrypted_patient_stream_and_reads_it_back()
        {
            var study = new LANDENEXPatientProgram { PatientFirstName = "Zelda-Secret", PatientLastName = "Quux", StudyReference = "REF-42" };
            study.BrachialBPData.Add(new AWPBPData { RecordId = 1, Systolic = "123", Diastolic = "81", ReadingDate = new DateTime(2020, 1, 2, 10, 0, 0).ToString() });
            var data = new PatientData();
            data.Studies.Add(study);

            var encrypter = new StandardEncrypter();
            byte[] bytes;
            // The stream is treated as a MemoryStream, and the cast would throw for any other
            // stream type.
            using (var stream = encrypter.EncryptToStream(data))
            {
                bytes = ((MemoryStream)stream).ToArray();
            }

            // The distinctive first name must not appear in the bytes read as UTF-8, so it was not
            // written in the clear.
            Assert.DoesNotContain("Zelda-Secret", Encoding.UTF8.GetString(bytes));

            var read = encrypter.DecryptFromStream(new MemoryStream(bytes)).Studies.Single();
            Assert.Equal("Zelda-Secret", read.PatientFirstName);
            Assert.Equal("Quux", read.PatientLastName);
            Assert.Equal("REF-42", read.StudyReference);
            Assert.Equal("123", read.BrachialBPData.Single().Systolic);
            Assert.Equal(new DateTime(2020, 1, 2, 10, 0, 0), DateTime.Parse(read.BrachialBPData.Single().ReadingDate));
        }

        [Fact]
        public void InstallCertificate_puts_a_new_self_signed_certificate_into_the_user_store()
        {
            var location = StoreCertificate.InstallCertificate();
            try
            {
                Assert.True(StoreCertificate.IsCertificateInStore(location));
                // The key path has the form CurrentUser/My/<thumbprint>.
                Assert.Equal("CurrentUser/My/" + location.Thumbprint(), location.KeyPath());

                using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
                {
                    store.Open(OpenFlags.ReadOnly);
                    var certificate = store.Certificates.Find(X509FindType.FindByThumbprint, location.Thumbprint(), false)[0];
                    Assert.Equal("CN=LANDENEX Always Encrypted Certificate", certificate.Subject);
                    // Subject equals issuer, so the certificate is self-signed.
                    Assert.Equal(certificate.Subject, certificate.Issuer);
                    Assert.Equal(4096, certificate.PublicKey.Key.KeySize);
                    // Validity runs from yesterday to ten years from today, compared as local
                    // dates.
                    Assert.Equal(DateTime.Today.AddDays(-1), certificate.NotBefore.ToLocalTime().Date);
                    Assert.Equal(DateTime.Today.AddYears(10), certificate.NotAfter.ToLocalTime().Date);
                }
            }
            finally
            {
                // Removal runs even when an assertion fails, so repeated runs do not pile up
                // certificates in the user store.
                using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
                {
                    store.Open(OpenFlags.ReadWrite);
                    // validOnly is false, so the self-signed certificate matches even though it
                    // need not chain to a trusted root.
                    foreach (var certificate in store.Certificates.Find(X509FindType.FindByThumbprint, location.Thumbprint(), false))
                    {
                        store.Remove(certificate);
                    }
                }
            }
        }
    }
}
