/*
 * Tests two view models. WpfMessageBoxViewModel turns a button set into buttons: the first is the
 * default, the last the cancel button, and the result before any press is the cancelling one.
 * Pressing a button sets the result and raises CloseRequested once.
 * DbConnectionConfigurationViewModel saves a connection choice only when the instance is not blank
 * and the tester connects. It trims the instance, keeps the password only for a SQL login and
 * reports failures through ConnectionFailed. Its radio-button properties ignore an unchecking
 * write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.DatabaseConnection;
using ElsaFen.LANDENEX.DatabaseConnection.ConnectionTester;
using ElsaFen.LANDENEX.MessageBoxDialog;
using ElsaFen.LANDENEX.MessageBoxDialog.ViewModel;
using ElsaFen.LANDENEX.Tests.DatabaseConnection;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.MessageBoxDialog
{
    public class WpfMessageBoxViewModelTests
    {
        [Theory]
        [InlineData(WpfMessageBoxButton.Ok, "OK", WpfMessageBoxResult.OK)]
        [InlineData(WpfMessageBoxButton.OKCancel, "OK|Cancel", WpfMessageBoxResult.Cancel)]
        [InlineData(WpfMessageBoxButton.YesNo, "Yes|No", WpfMessageBoxResult.No)]
        [InlineData(WpfMessageBoxButton.CloseContinue, "Continue|Close", WpfMessageBoxResult.Close)]
        public void A_box_shows_its_buttons_and_answers_with_the_cancelling_one_when_closed_without_a_button(
            WpfMessageBoxButton buttons, string texts, WpfMessageBoxResult closedResult)
        {
            // A null title is given; the last assertion shows it is exposed as an empty string.
            var model = new WpfMessageBoxViewModel(null, "text", buttons);

            Assert.Equal(texts, string.Join("|", model.Buttons.Select(b => b.Text)));
            Assert.True(model.Buttons.First().IsDefault);
            Assert.True(model.Buttons.Last().IsCancel);
            Assert.Equal(1, model.Buttons.Count(b => b.IsDefault));
            // The result already holds the cancelling button's value before any press, e.g.
            // CloseContinue gives Close although Continue is shown first.
            Assert.Equal(closedResult, model.MessageBoxResult);
            Assert.Equal("", model.Title);
        }

        [Theory]
        [InlineData(0, WpfMessageBoxResult.CloseMiddle)]
        [InlineData(1, WpfMessageBoxResult.Close)]
        public void Pressing_a_button_with_custom_text_gives_its_result_and_asks_to_close(int pressed, WpfMessageBoxResult expected)
        {
            // The shape the database upgrade uses to ask whether to continue.
            var model = new WpfMessageBoxViewModel("Duplicates", "text", WpfMessageBoxButton.CloseContinue, WpfMessageBoxImage.Warning,
                new Dictionary<WpfMessageBoxResult, string> { { WpfMessageBoxResult.CloseMiddle, "Continue with upgrade" } });
            int closeRequests = 0;
            model.CloseRequested += (sender, e) => closeRequests++;

            // Index 0 is the button that carries the custom text for CloseMiddle, index 1 is
            // Close, as the next assertion shows.
            model.Buttons[pressed].Command.Execute(null);

            Assert.Equal(new[] { "Continue with upgrade", "Close" }, model.Buttons.Select(b => b.Text));
            Assert.Equal(expected, model.MessageBoxResult);
            // Each press asks exactly once for the box to close.
            Assert.Equal(1, closeRequests);
        }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one after another, so these tests never touch the
    /// configuration file at the same time as the others in ConfigurationFileCollection.
    /// </summary>
    [Collection(ConfigurationFileCollection.Name)]
    public class DbConnectionConfigurationViewModelTests
    {
        /// <summary>
        /// Records every configuration it is asked to test and answers with Connects, which starts
        /// false.
        /// </summary>
        private sealed class FakeTester : IDbConnectionTester
        {
            public bool Connects;
            public List<DbConnectionConfiguration> Tried = new List<DbConnectionConfiguration>();

            public bool TestConnection(DbConnectionConfiguration configuration)
            {
                Tried.Add(configuration);
                return Connects;
            }
        }

        [Theory]
        [InlineData(true, "s3cret-Pw")]
        [InlineData(false, null)]
        public void A_choice_that_connects_is_saved_with_the_password_only_for_a_SQL_login(bool sqlLogin, string savedPassword)
        {
            // Saving and reading happen while the TempConfigurationFile is alive; it is disposed
            // when the block ends.
            using (new TempConfigurationFile())
            {
                var model = new DbConnectionConfigurationViewModel(new[] { @"HOST\SQLEXPRESS", "OTHER" });
                // The padded name is stored trimmed, as "OTHER" in the assertion below.
                model.SelectedInstance = "  OTHER ";
                model.IsSqlAuthentication = sqlLogin;
                // The password is set in both cases, but it is saved only for a SQL login; with
                // Windows authentication the saved password is null.
                model.Password = "s3cret-Pw";

                Assert.True(model.SaveConfiguration(new FakeTester { Connects = true }));

                var saved = DbConnectionConfiguration.ReadFromFile();
                Assert.True(model.ConfigurationSaved);
                Assert.False(model.ConnectionFailed);
                Assert.Equal("OTHER", saved.Instance);
                Assert.Equal(sqlLogin ? DbAuthenticationMode.SqlAuthentication : DbAuthenticationMode.WindowsAuthentication, saved.AuthenticationMode);
                Assert.Equal(savedPassword, saved.Password);
            }
        }

        [Fact]
        public void A_failed_or_blank_choice_is_not_saved_and_is_reported_until_one_connects()
        {
            using (new TempConfigurationFile())
            {
                var tester = new FakeTester();
                var model = new DbConnectionConfigurationViewModel(new[] { "HOST" });
                // With a single instance on offer, the constructor selects it.
                Assert.Equal("HOST", model.SelectedInstance);

                // The fake's Connects is still false, so the save fails and the failure is
                // reported.
                Assert.False(model.SaveConfiguration(tester));
                Assert.True(model.ConnectionFailed);

                model.SelectedInstance = " ";
                tester.Connects = true;
                // The blank instance is turned down before the tester is called: Tried still holds
                // only the first attempt.
                Assert.False(model.SaveConfiguration(tester));
                Assert.Single(tester.Tried);

                model.SelectedInstance = "HOST";
                Assert.True(model.SaveConfiguration(tester));
                Assert.False(model.ConnectionFailed);
                Assert.NotNull(DbConnectionConfiguration.ReadFromFile());
            }
        }

        [Fact]
        public void Unchecking_a_radio_button_keeps_the_mode_and_checking_one_notifies_both()
        {
            // With no instances on offer, nothing is selected, as the last assertion checks.
            var model = new DbConnectionConfigurationViewModel(Enumerable.Empty<string>());
            var changed = new List<string>();
            model.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            model.IsSqlAuthentication = true;
            // A false write on the unchecked radio button must not switch the mode back; it raises
            // no notification, so only the two names from the true write are recorded.
            model.IsWindowsAuthentication = false; // what WPF sets on the radio button that goes off

            Assert.True(model.IsSqlAuthentication);
            Assert.False(model.IsWindowsAuthentication);
            Assert.Equal(new[] { "IsWindowsAuthentication", "IsSqlAuthentication" }, changed);
            Assert.Null(model.SelectedInstance);
        }
    }
}
