/*
 * Runs a console demo of the shared EnvironmentVars settings. Given at least four arguments, it
 * builds a trial licence key from them, stores it and prints the clinic info derived from it. It
 * then prints the trial state, the record limits, today's date in the configured format and
 * culture, and the version. Finally it subscribes to the user-change event before setting a user,
 * so the handler sees that change, and opens the contact request dialog.
 */
using System;
using CommonVariables;
using DllProductCodeGenerator;
using Entities;

namespace Example
{
    /// <summary>
    /// Usage: Example.exe [company city phone email]. With the four values a trial key is set and
    /// the clinic info, limits and prefilled contact dialog follow it; with none the dialog opens
    /// empty.
    /// </summary>
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Arguments past the fourth are ignored; with fewer than four no key is set here and
            // the clinic line, which reads the info's properties, is skipped.
            if (args.Length >= 4)
            {
                ProductCode code = new ProductCode();
                code.company = args[0];
                code.city = args[1];
                code.telephone = args[2];
                code.email = args[3];
                // "0" marks a trial key; the tests expect the trial limits, such as 6 employees,
                // to follow from it.
                code.keyType = "0";
                EnvironmentVars.setLicenseKey(code);

                ClinicInfoEntity info = EnvironmentVars.getClinicInfo();
                Console.WriteLine("Clinic: {0}, {1}, phone {2}, email {3}", info.ClinicName, info.Province, info.PhoneNumber, info.Email);
            }
            Console.WriteLine("Trial: {0}", EnvironmentVars.getIsTrial());
            Console.WriteLine("Limits: examinations {0}, patients {1}, employees {2}, warn {3} days before expiry",
                EnvironmentVars.getExaminationMaxRecord(), EnvironmentVars.getPatientMaxRecordInTrial(),
                EnvironmentVars.getEmployeeMaxRecordInTrial(), EnvironmentVars.getWarningBeforeDate());
            Console.WriteLine("Today: {0}", DateTime.Today.ToString(EnvironmentVars.getDateFormat(), EnvironmentVars.getCultureInfo()));
            Console.WriteLine("Version: '{0}'", EnvironmentVars.getVersion());

            // Either argument can be null (the first change reports null as the last user in the
            // tests), hence both null checks.
            EnvironmentVars.getEnvironmentVars().OnUserChanged += (last, next) =>
                Console.WriteLine("User changed: from {0} to {1}", last == null ? "nobody" : "a user", next == null ? "nobody" : "a user");
            EnvironmentVars.setCurrentUser(new UserEntity());

            EnvironmentVars.ShowRequestForm();
        }
    }
}
