/*
 * Exercises LicenceResister against a registry store under the current user, one per test and
 * deleted in Dispose. Dialog tests type into the form's text boxes by control name and click its
 * register button, with the message box answered by Ui. Rule tests set the start date or codes
 * directly and read back the licence type number.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Partners.Licence;
using Xunit;

namespace Partners.Tests
{
    // Each test has a registry store of its own, deleted after it.
    public class LicenceTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance, and xUnit builds one instance per test, so the stores never
        /// collide.
        /// </summary>
        private readonly string store = @"Software\PartnersTests\" + Guid.NewGuid().ToString("N");
        private readonly LicenceResister licence;

        public LicenceTests() { licence = new LicenceResister("TEST-0001", store); }

        public void Dispose()
        {
            licence.Dispose();
            Registry.CurrentUser.DeleteSubKeyTree(store, false);
        }

        private TextBox Box(string name) { return (TextBox)licence.Controls[name]; }

        /// <summary>
        /// The answer is queued before the click because the message box it raises is modal, so
        /// PerformClick does not return until it closes.
        /// </summary>
        private void Register(string user, string code)
        {
            licence.Show();
            Box("Obj_UserCode").Text = user;
            Box("Obj_LicenceCode").Text = code;
            Ui.Answer(Ui.Accept);   // the message that tells whether the codes were taken
            ((Button)licence.Controls["Obj_ResistLicence"]).PerformClick();
        }

        [Fact]
        public void OpenedOnAFreshStoreShowsTodayTheSerialAndEditableEmptyCodes()
        {
            licence.Show();
            // A fresh store shows today as its start date, zero-padded, e.g. 2024/03/05.
            Assert.Equal(DateTime.Today.ToString("yyyy/MM/dd"), Box("Obj_ResistDate").Text);
            Assert.NotEqual("", Box("Obj_SerialCode").Text);
            Assert.Equal(licence.Get_SerialString(), Box("Obj_SerialCode").Text);
            foreach (TextBox code in new[] { Box("Obj_UserCode"), Box("Obj_LicenceCode") }) {
                Assert.Equal("", code.Text);
                Assert.False(code.ReadOnly);
            }
        }

        [Fact]
        public void RegisteringTheRightCodeStoresIt()
        {
            string code = licence.Get_LicenceString(licence.Get_SerialString(), "user@example.org");
            Register("user@example.org", code);
            Assert.Equal("user@example.org", licence.Get_ResisterdUserCode());
            Assert.Equal(code, licence.Get_ResisterdLicenceCode());
        }

        [Fact]
        public void RegisteringAWrongCodeStoresNothing()
        {
            // The code is made from an empty serial rather than this machine's, so it must be
            // refused.
            Register("user@example.org", licence.Get_LicenceString("", "user@example.org"));
            Assert.Equal("", licence.Get_ResisterdUserCode());
            Assert.Equal("", licence.Get_ResisterdLicenceCode());
        }

        // The rules of the licence type.

        [Fact]
        public void AFreshStoreRunsAsATrial()
        {
            Assert.Equal(2, licence.Get_LicenceType());
        }

        [Fact]
        public void ATrialOverAMonthAgoMayNotRun()
        {
            // Two months back is past the one-month trial, giving type 1, which Example's Program
            // treats as not allowed to run.
            licence.Ret_ResistDate(DateTime.Today.AddMonths(-2));
            Assert.Equal(1, licence.Get_LicenceType());
        }

        [Fact]
        public void CodesMadeFromThisSerialAreLicensed()
        {
            string serial = licence.Get_SerialString();
            // The arguments are the serial the code was made for, then user and code; here the
            // serial is this machine's own.
            licence.Ret_ResistLicence(serial, "user@example.org", licence.Get_LicenceString(serial, "user@example.org"));
            Assert.Equal(0, licence.Get_LicenceType());
        }

        [Fact]
        public void CodesMadeFromAnotherSerialAreNotLicensed()
        {
            licence.Ret_ResistLicence("", "user@example.org", licence.Get_LicenceString("", "user@example.org"));
            // Stored codes that do not match give 5, not the trial's 2.
            Assert.Equal(5, licence.Get_LicenceType());
        }

        [Fact]
        public void TheStartDateComesBackAsStored()
        {
            licence.Ret_ResistDate(new DateTime(2031, 7, 19));
            Assert.Equal(new DateTime(2031, 7, 19), licence.Get_ResisterdResistDate());
        }
    }
}
