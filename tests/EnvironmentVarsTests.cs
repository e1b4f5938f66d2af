/*
 * Exercises EnvironmentVars as shared static state. Each test sets a licence key or a user, and
 * Dispose clears both afterwards, so every test starts with no key and no user. Parallel runs are
 * disabled because all tests read and write that same state. The tests pin down the culture and
 * date format, the registry-backed version, the clinic info and logo derived from a key, the
 * limits for each key type, the order of user-change notifications and how the contact dialog is
 * prefilled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonVariables;
using DllProductCodeGenerator;
using Entities;
using Microsoft.Win32;
using RequestContact;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CommonVariables.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test and calls Dispose after it, so the cleanup also
    /// runs when an assertion fails.
    /// </summary>
    public class EnvironmentVarsTests : IDisposable
    {
        /// <summary>
        /// Every field gets a distinct value, so a test can tell which key field lands in which
        /// output.
        /// </summary>
        private static ProductCode Key(String keyType)
        {
            ProductCode code = new ProductCode();
            code.userID = "u42";
            code.firstName = "An";
            code.lastName = "Tran";
            code.company = "Clinic A";
            code.address = "1 Main St";
            code.district = "D1";
            code.city = "Hanoi";
            code.telephone = "0123";
            code.fax = "0456";
            code.email = "a@clinic.test";
            code.website = "clinic.test";
            code.keyType = keyType;
            return code;
        }

        public void Dispose()
        {
            EnvironmentVars.setLicenseKey(null);
            EnvironmentVars.setCurrentUser(null);
        }

        [Fact]
        public void DateFormatReadsDayMonthYearInFrench()
        {
            Assert.Equal("fr-FR", EnvironmentVars.getCultureInfo().Name);
            // Worked example: 5 March 2024 comes out as 05-03-2024, so the format is zero-padded
            // day, month, year with dashes.
            Assert.Equal("05-03-2024", new DateTime(2024, 3, 5).ToString(EnvironmentVars.getDateFormat(), EnvironmentVars.getCultureInfo()));
        }

        [Fact]
        public void VersionIsReadFromTheRegistryAndEmptyWhenMissing()
        {
            // Writes under the current user's hive. The value is deleted before the block ends, so
            // the missing-value case is checked as well.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\DaKhoaSo"))
            {
                key.SetValue("Version", "2.1.0");
                Assert.Equal("2.1.0", EnvironmentVars.getVersion());
                key.DeleteValue("Version");
                Assert.Equal("", EnvironmentVars.getVersion());
            }
        }

        [Fact]
        public void LicenseKeyBuildsClinicInfoAndNullClearsIt()
        {
            ProductCode code = Key("1");
            code.imageLogo = new Bitmap(4, 4);
            EnvironmentVars.setLicenseKey(code);

            ClinicInfoEntity info = EnvironmentVars.getClinicInfo();
            // The key is kept by reference, not copied.
            Assert.Same(code, EnvironmentVars.getLicenseKey());
            Assert.Equal(new[] { "Clinic A", "1 Main St", "a@clinic.test", "0123", "clinic.test", "Hanoi", "0456" },
                new[] { info.ClinicName, info.Address, info.Email, info.PhoneNumber, info.WebSite, info.Province, info.Fax });
            Assert.Same(code.imageLogo, info.Logo);
            Assert.Same(code.imageLogo, EnvironmentVars.getLogo());

            // Clearing the key must also clear the derived clinic info and logo rather than leave
            // the old values.
            EnvironmentVars.setLicenseKey(null);
            Assert.Null(EnvironmentVars.getLicenseKey());
            Assert.Null(EnvironmentVars.getClinicInfo());
            Assert.Null(EnvironmentVars.getLogo());
        }

        [Fact]
        public void LimitsDependOnKeyType()
        {
            // Expected limits: key "0" gives 200, 150, 6 and 15 days; key "1" keeps 200 and 150
            // but gives -1 for employees; no key gives -1 for all three.
            EnvironmentVars.setLicenseKey(Key("0"));
            Assert.True(EnvironmentVars.getIsTrial());
            Assert.Equal(200, EnvironmentVars.getExaminationMaxRecord());
            Assert.Equal(150, EnvironmentVars.getPatientMaxRecordInTrial());
            Assert.Equal(6, EnvironmentVars.getEmployeeMaxRecordInTrial());
            Assert.Equal(15, EnvironmentVars.getWarningBeforeDate());

            EnvironmentVars.setLicenseKey(Key("1"));
            Assert.False(EnvironmentVars.getIsTrial());
            Assert.Equal(200, EnvironmentVars.getExaminationMaxRecord());
            Assert.Equal(150, EnvironmentVars.getPatientMaxRecordInTrial());
            Assert.Equal(-1, EnvironmentVars.getEmployeeMaxRecordInTrial());

            EnvironmentVars.setLicenseKey(null);
            Assert.False(EnvironmentVars.getIsTrial());
            Assert.Equal(-1, EnvironmentVars.getExaminationMaxRecord());
            Assert.Equal(-1, EnvironmentVars.getPatientMaxRecordInTrial());
            Assert.Equal(-1, EnvironmentVars.getEmployeeMaxRecordInTrial());
        }

        [Fact]
        public void UserChangeReportsLastAndNewUser()
        {
            List<UserEntity[]> seen = new List<UserEntity[]>();
            // Records each (last, next) pair so both the order and the arguments can be checked.
            // It is removed in finally so later user changes never reach this list.
            UserChangedHandler handler = (last, next) => seen.Add(new[] { last, next });
            EnvironmentVars.getEnvironmentVars().OnUserChanged += handler;
            UserEntity first = new UserEntity();
            UserEntity second = new UserEntity();
            try
            {
                EnvironmentVars.setCurrentUser(first);
                EnvironmentVars.setCurrentUser(second);
            }
            finally
            {
                EnvironmentVars.getEnvironmentVars().OnUserChanged -= handler;
            }
            Assert.Same(second, EnvironmentVars.getCurrentUser());
            Assert.Equal(2, seen.Count);
            // The first change reports null as the last user, since Dispose left none set.
            Assert.Equal(new UserEntity[] { null, first }, seen[0]);
            Assert.Equal(new UserEntity[] { first, second }, seen[1]);
        }

        /// <summary>
        /// Expects ShowRequestForm to block in a modal message loop, so a WinForms timer, which
        /// ticks on that loop, finds the dialog, reads each text box by name and closes it.
        /// </summary>
        private static Dictionary<String, String> ShowAndReadForm()
        {
            Dictionary<String, String> boxes = new Dictionary<String, String>();
            Form shown = null;
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is ContactRequestForm)
                    {
                        // Stopped first, so a later tick cannot run again while the dialog closes.
                        timer.Stop();
                        shown = form;
                        foreach (Control control in form.Controls)
                        {
                            if (control is TextBox) boxes[control.Name] = control.Text;
                        }
                        form.Close();
                        return;
                    }
                }
            };
            timer.Start();
            EnvironmentVars.ShowRequestForm();
            timer.Dispose();
            // If the dialog never appeared, shown is still null and this throws, failing the test.
            Assert.True(shown.IsDisposed);
            return boxes;
        }

        [Fact]
        public void RequestFormIsPrefilledFromTheKeyOrEmpty()
        {
            EnvironmentVars.setLicenseKey(Key("0"));
            Dictionary<String, String> boxes = ShowAndReadForm();
            // There are 11 boxes, one per InitValues field. The key's userID fills account and its
            // city fills province; note has no key field, so it stays empty.
            Assert.Equal(11, boxes.Count);
            Assert.Equal("u42", boxes["account"]);
            Assert.Equal("An", boxes["first_name"]);
            Assert.Equal("Tran", boxes["last_name"]);
            Assert.Equal("Clinic A", boxes["company"]);
            Assert.Equal("1 Main St", boxes["address"]);
            Assert.Equal("D1", boxes["district"]);
            Assert.Equal("Hanoi", boxes["province"]);
            Assert.Equal("0123", boxes["phone"]);
            Assert.Equal("0456", boxes["fax"]);
            Assert.Equal("a@clinic.test", boxes["email"]);
            Assert.Equal("", boxes["note"]);

            EnvironmentVars.setLicenseKey(null);
            boxes = ShowAndReadForm();
            Assert.Equal(11, boxes.Count);
            // With no key every box is empty, so nothing from the previous key carries over.
            Assert.All(boxes.Values, text => Assert.Equal("", text));
        }
    }
}
