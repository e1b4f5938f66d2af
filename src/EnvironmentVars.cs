/*
 * Keeps process-wide application state in one lazily created shared instance: the signed-in user,
 * the license key and the clinic details built from it, the main window handle and the date
 * settings. The static get and set wrappers all reach that same instance, so instance properties
 * and static calls see the same values. Setting the license key rebuilds the clinic info. The
 * trial limits, the logo and the contact form all read the current key, so the key should be set
 * before they are used. Changing the current user raises an event that carries the previous and
 * the new user.
 */
using System;
using Entities;
using System.Windows.Forms;
using System.Drawing;
using CommonVariables.Defines;
using DllProductCodeGenerator;
using RequestContact;

namespace CommonVariables
{
    public class EnvironmentVars
    {
        /// <summary>
        /// Created on first use by getEnvironmentVars and by the static getClinicInfo,
        /// getCurrentUser and setCurrentUser, each of which repeats the same null check.
        /// </summary>
        private static EnvironmentVars instance = null;

        private UserEntity _CurrentUser = null;

        public event UserChangedHandler OnUserChanged;
        private ProductCode _LicenseKey = null;
        private ClinicInfoEntity _ClinicInfo = null;
        private IntPtr _HandleMainframe = System.IntPtr.Zero;

        /// <summary>
        /// version test
        /// </summary>
        private const int maxPatientRecord = 150;
        private const int maxExaminationRecord = 200;
        private const int maxEmployee = 6;
        private const int warningBeforeDate = 15;

        private DateFormat dateFormat = new DateFormat();

        public string Version
        {
            get
            {
                // Reads a string value from the current user's registry hive. The registry API
                // returns null when the key path is absent, and the empty-string default when only
                // the value is absent. An access error or a non-string value ends in the catch,
                // which returns an empty string.
                try
                {
                    string keyName = @"HKEY_CURRENT_USER\Software\DaKhoaSo";
                    string valueName = "Version";
                    return (string)Microsoft.Win32.Registry.GetValue(keyName, valueName, "");
                }
                catch
                {
                    return "";
                }
            }
        }

        public static void ShowRequestForm()
        {
            getEnvironmentVars()._ShowRequestForm();
        }
        private void _ShowRequestForm()
        {
            ContactRequestForm frm = new ContactRequestForm();
            frm.FormClosed += new FormClosedEventHandler(frm_FormClosed);

            // Without a license key the form opens with no fields filled in. Otherwise the key's
            // contact details are copied in, the city goes to province and the note is left empty.
            ProductCode code = getLicenseKey();
            if (code != null)
            {
                InitValues iv = new InitValues();
                iv.account = code.userID;
                iv.address = code.address;
                iv.company = code.company;
                iv.district = code.district;
                iv.email = code.email;
                iv.fax = code.fax;
                iv.first_name = code.firstName;
                iv.last_name = code.lastName;
                iv.note = "";
                iv.phone = code.telephone;
                iv.province = code.city;
                frm.ControlsInit(iv);
            }
            // Modal: blocks the calling thread until the form is closed, then releases its window.
            frm.ShowDialog();
            frm.Dispose();
        }

        void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
        
        /// <summary>
        /// Define static methods for  quick access to Env
        /// </summary>
        public int WarningBeforeDate
        {
            
            get
            {
                return warningBeforeDate;
            }
        }
        public IntPtr HandleMainframe
        {
            get { return _HandleMainframe; }
            set
            {
                _HandleMainframe = value;
            }
        }
        public static int getWarningBeforeDate()
        {
            return getEnvironmentVars().WarningBeforeDate;
        }
        
        public static string getVersion() {
            return getEnvironmentVars().Version;
        }
        public static string getDateFormat()
        {
            return getEnvironmentVars().dateFormat.Format;
        }
        public static System.Globalization.CultureInfo getCultureInfo()
        {
            return getEnvironmentVars().dateFormat.CultureInfo;
        }
        public static void setHandleMainframe(IntPtr handleMainframe)
        {
            getEnvironmentVars().HandleMainframe = handleMainframe;
        }
        public static IntPtr getHandleMainframe()
        {
            return getEnvironmentVars().HandleMainframe;
        }

        public ClinicInfoEntity ClinicInfo
        {
            get { return _ClinicInfo; }
            set
            {
                _ClinicInfo = value;
            }
        }
        public static ClinicInfoEntity getClinicInfo()
        {
            if (instance == null)
            {
                instance = new EnvironmentVars();
            }
            return instance.ClinicInfo;
        }
        public ProductCode LicenseKey
        {
            get { return _LicenseKey; }
            // _LicenseKey is assigned before ClinicInfo is rebuilt because getClinicInfo reads the
            // logo back through the shared instance's current key. A null key leaves ClinicInfo
            // null, and any ClinicInfo set directly is replaced on every key change.
            set
            {
                _LicenseKey = value;
                ClinicInfo = getClinicInfo(LicenseKey);
            }
        }
        /// <summary>
        /// Builds a new entity from the key's contact fields on each call, so edits made to an
        /// earlier returned entity do not carry over.
        /// </summary>
        private ClinicInfoEntity getClinicInfo(ProductCode code)
        {
            if (code == null) return null;

            ClinicInfoEntity info = new ClinicInfoEntity();
            info.Address = code.address;
            info.ClinicName = code.company;
            info.Email = code.email;
            info.Logo = getLogo();
            info.PhoneNumber = code.telephone;
            info.WebSite = code.website;
            info.Province = code.city;
            info.Fax = code.fax;
            
            return info;
        }

        public static void setLicenseKey(ProductCode key)
        {
            getEnvironmentVars().LicenseKey = key;
        }
        public static ProductCode getLicenseKey()
        {
            return getEnvironmentVars().LicenseKey;
        }

        public bool IsTrial
        {
            get
            {
                if (LicenseKey == null) return false;

                // Only a key whose keyType is the string "0" counts as trial; no key, or any other
                // type, is not trial.
                if (LicenseKey.keyType == "0")
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns -1 when no key is loaded and 200 for any loaded key, whether trial or not.
        /// </summary>
        public int ExaminationMaxRecordInTrial
        {
            get
            {
                if (LicenseKey == null) return -1;

                return maxExaminationRecord;
            }
        }
        /// <summary>
        /// Uses the same rule as the examination limit: -1 without a key, otherwise 150 whatever
        /// the key type.
        /// </summary>
        public int PatientMaxRecordInTrial
        {
            get
            {
                if (LicenseKey == null) return -1;

                return maxPatientRecord;
            }
        }

        /// <summary>
        /// Unlike the other limits, this one depends on IsTrial: -1 without a key, 6 for a trial
        /// key, and -1 again for a non-trial key.
        /// </summary>
        public int EmployeeMaxRecordInTrial
        {
            get
            {
                int EmployeeMaxRecordInTrial = -1;
                if (LicenseKey == null) return EmployeeMaxRecordInTrial;

                if (IsTrial)
                {
                    EmployeeMaxRecordInTrial = maxEmployee;
                }
                return EmployeeMaxRecordInTrial;
            }
        }
        
        public static int getExaminationMaxRecord()
        {
            return getEnvironmentVars().ExaminationMaxRecordInTrial;
        }
        
        public static int getPatientMaxRecordInTrial()
        {
            return getEnvironmentVars().PatientMaxRecordInTrial;
        }
        public static int getEmployeeMaxRecordInTrial()
        {
            return getEnvironmentVars().EmployeeMaxRecordInTrial;
        }

        public UserEntity CurrentUser
        {
            get { return _CurrentUser; }
            set {
                UserEntity lastUser = _CurrentUser;
                _CurrentUser = value;
                // The handler gets the replaced user and the new one. It runs synchronously inside
                // the setter and fires even when the same user is assigned again.
                if (OnUserChanged != null)
                {
                    OnUserChanged(lastUser, _CurrentUser);
                }
            }
        }
        /// <summary>
        /// Protected so that outside code cannot create a second instance; only the static helpers
        /// here or a subclass construct it.
        /// </summary>
        protected EnvironmentVars()
        {
        }
        public static EnvironmentVars getEnvironmentVars()
        {
            if (instance == null)
            {
                instance = new EnvironmentVars();
            }
            return instance;
        }
        
        public static UserEntity getCurrentUser()
        {
            if (instance == null)
            {
                instance = new EnvironmentVars();
            }
            return instance.CurrentUser;
        }
        public static void setCurrentUser(UserEntity user)
        {
            if (instance == null) instance = new EnvironmentVars();
            instance.CurrentUser = user;
        }
        
        public Image Logo
        {
            get
            {
                // Without a key there is no logo; otherwise the image comes from the key.
                if (LicenseKey == null){
                    return null;
                }
                return LicenseKey.imageLogo;
            }
        }
        public static Image getLogo()
        {
            return getEnvironmentVars().Logo;
        }
        public static bool getIsTrial()
        {
            return getEnvironmentVars().IsTrial;
        }
    }

    /// <summary>
    /// Signature of OnUserChanged: the first argument is the user before the change and the second
    /// the user after it, and either may be null.
    /// </summary>
    public delegate void UserChangedHandler(UserEntity lastUser, UserEntity newUser);
}
