/*
 * Checks the login dialog's refusals and its saved-login file. A missing login or password is
 * named in one message and the dialog stays open. A refusal from the licence service leaves no
 * configuration.cnf and no Program.dataLogin. A saved configuration.cnf fills in the fields only
 * when its third line matches this machine, and otherwise it is deleted.
 */
using System.IO;
using System.Windows.Forms;
using MDIEditor;
using Xunit;

namespace Tests
{
    public class LoginTests
    {
        private static FormLogin Open()
        {
            FormLogin login = new FormLogin();
            login.Show();
            return login;
        }

        private static string[] Login(FormLogin login, string user, string password)
        {
            Ui.Get<TextBox>(login, "txtLogin").Text = user;
            Ui.Get<TextBox>(login, "txtPass").Text = password;
            return Ui.Answer(() => Ui.Get<Button>(login, "btnLogin").PerformClick()).ToArray();
        }

        [Fact]
        public void AMissingLoginOrPasswordIsNamedAndTheDialogStays()
        {
            Ui.Fresh();
            FormLogin login = Open();
            Assert.Equal(new[] { "Please enter your login" }, Login(login, "", "secret"));
            Assert.Equal(new[] { "Please enter your password" }, Login(login, "someone", ""));
            Assert.True(login.Visible);
        }

        [Fact]
        public void TheLicenceServiceRefusesAndNothingIsSaved()
        {
            Ui.Fresh();
            Ui.AddStubConnection();

            FormLogin login = Open();
            Ui.Get<CheckBox>(login, "saveLogin").Checked = true;
            // Even with saveLogin checked, the refusal must not write the file.
            Assert.Equal(new[] { "User not found!" }, Login(login, "someone", "secret"));
            Assert.True(login.Visible);
            Assert.False(File.Exists("configuration.cnf"));
            Assert.Null(Program.dataLogin);
        }

        [Fact]
        public void ASavedLoginIsReadOnlyOnTheMachineThatSavedIt()
        {
            Ui.Fresh();
            FormLogin probe = new FormLogin();
            // The dialog's private SystemName and SerialNumber are joined in this order and then
            // Base64-encoded to form the file's third line.
            string machine = Ui.Get<string>(probe, "SystemName") + Ui.Get<string>(probe, "SerialNumber");
            string password = CryptoHelper.EncryptData("secret");

            // The file holds the user, the password encrypted by CryptoHelper, and the machine
            // key, one per line.
            File.WriteAllLines("configuration.cnf", new[] { "someone", password, SystemUtils.ToBase64(machine) });
            FormLogin login = Open();
            Assert.Equal("someone", Ui.Get<TextBox>(login, "txtLogin").Text);
            Assert.Equal("secret", Ui.Get<TextBox>(login, "txtPass").Text);

            // With a different machine key, both fields stay empty and the file is removed.
            File.WriteAllLines("configuration.cnf", new[] { "someone", password, SystemUtils.ToBase64("another machine") });
            login = Open();
            Assert.Equal("", Ui.Get<TextBox>(login, "txtLogin").Text);
            Assert.Equal("", Ui.Get<TextBox>(login, "txtPass").Text);
            Assert.False(File.Exists("configuration.cnf"));
        }
    }
}
