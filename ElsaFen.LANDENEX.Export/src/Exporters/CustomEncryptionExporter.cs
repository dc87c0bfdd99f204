/*
 * Packs patient data into a password-protected WinZip AES-256 archive and reads it back.
 * Encrypting runs in a fixed order: dates in the studies are rewritten to an ISO 8601 pattern, a
 * checksum is computed over the rewritten studies, then the data is serialized and zipped as one
 * entry. Decrypting opens the archive with the same password and deserializes its first entry.
 */
using System;
using System.IO;
using System.Linq;
using Ionic.Zip;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Domain.Serialization;
using ElsaFen.LANDENEX.Encrypter;

namespace ElsaFen.LANDENEX.Export.Exporters
{
	public class CustomEncryptionExporter : IStreamEncrypter, IStreamDecrypter
	{
		private readonly string _password;

		public CustomEncryptionExporter(string password)
		{
			_password = password;
		}

		/// <summary>
		/// Dates are rewritten before the checksum so the checksum matches what gets serialized;
		/// the returned stream starts at position 0 and belongs to the caller.
		/// </summary>
		public Stream EncryptToStream(PatientData data)
		{
			SetDatesToStandardFormat(data);
			SetCheckSum(data);
			return Encrypt(data);
		}

		private Stream Encrypt(PatientData data)
		{
			// The serialized stream has to stay open until zip.Save, because the entry data is
			// read from it only when the archive is written.
			using (Stream stream = data.SerializeToStream())
			{
				stream.Position = 0;
				using (var zip = new ZipFile { Encryption = GetEncryptionAlgorithm(), Password = _password })
				{
					// The archive holds a single randomly named .landenex4 entry, and
					// DecryptFromStream reads only the first entry.
					zip.AddEntry(Path.GetRandomFileName() + ".landenex4", stream);

					var memoryStream = new MemoryStream();
					zip.Save(memoryStream);
					memoryStream.Position = 0;

					return memoryStream;
				}
			}
		}

		/// <summary>
		/// The checksum covers only Studies, so assigning CheckSum does not change its own input.
		/// </summary>
		private static void SetCheckSum(PatientData data)
		{
			using (var memoryStream = new MemoryStream(CheckSumGenerator.ObjectToByteArray(data.Studies)))
			{
				data.CheckSum = CheckSumGenerator.CalculateChecksum(memoryStream);
			}
		}

		public PatientData DecryptFromStream(Stream data)
		{
			using (ZipFile zip = ZipFile.Read(data))
			{
				using (var memStream = new MemoryStream())
				{
					zip.Encryption = GetEncryptionAlgorithm();
					zip.Password = _password;
					// First() throws InvalidOperationException if the archive has no entries.
					zip.First().Extract(memStream);
					return memStream.DeserializeFromStream<PatientData>();
				}
			}
		}

		private static EncryptionAlgorithm GetEncryptionAlgorithm()
		{
			// DotNetZip's AES comes from Aes.Create(), which the FIPS-only policy allows.
			return EncryptionAlgorithm.WinZipAes256;
		}

		private static void SetDatesToStandardFormat(PatientData data)
		{
			// The four collections are enumerated without a null check, so each must be non-null;
			// a null MonitorConfigurationSettings is skipped.
			foreach (LANDENEXPatientProgram landenexPatientProgram in data.Studies)
			{
				landenexPatientProgram.TestDate = SetToISO8601(landenexPatientProgram.TestDate);
				landenexPatientProgram.StudyStartDateDate = SetToISO8601(landenexPatientProgram.StudyStartDateDate);
				SetDatesToStandardFormat(landenexPatientProgram);
				SetCollectionObjectDatesToStandardFormat(landenexPatientProgram.BrachialBPData);
				SetCollectionObjectDatesToStandardFormat(landenexPatientProgram.CentralBPData);
				SetCollectionObjectDatesToStandardFormat(landenexPatientProgram.LandenexPreStudyBpReadings);
				SetCollectionObjectDatesToStandardFormat(landenexPatientProgram.TimeSlices);
				if (landenexPatientProgram.MonitorConfigurationSettings != null)
				{
					SetDatesToStandardFormat(landenexPatientProgram.MonitorConfigurationSettings);
				}
			}
		}

		private static void SetCollectionObjectDatesToStandardFormat<T>(System.Collections.Generic.IEnumerable<T> objects)
		{
			foreach (T obj in objects)
			{
				SetDatesToStandardFormat(obj);
			}
		}

		/// <summary>
		/// Reflects over typeof(T), the compile-time type, so marked properties that exist only on
		/// a derived runtime type are missed; non-empty values are replaced by their ISO string, so
		/// each marked property must accept a string.
		/// </summary>
		private static void SetDatesToStandardFormat<T>(T obj)
		{
			foreach (var prop in typeof(T).GetProperties()
					 .Where(prop => Attribute.IsDefined(prop, typeof(EncryptedDateAttribute))))
			{
				string s = prop.GetValue(obj, null)?.ToString();
				if (!string.IsNullOrEmpty(s))
				{
					prop.SetValue(obj, SetToISO8601(s), null);
				}
			}
		}

		/// <summary>
		/// Invariant "s" format gives yyyy-MM-ddTHH:mm:ss; null or empty input comes back
		/// unchanged.
		/// </summary>
		private static string SetToISO8601(string date)
		{
			if (!string.IsNullOrEmpty(date))
				date = HelperFunctions.StringToDate(date).ToString("s", System.Globalization.CultureInfo.InvariantCulture);
			return date;
		}
	}
}
