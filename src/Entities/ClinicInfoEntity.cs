/*
 * Holds a clinic's contact details and logo as plain get/set properties over private fields, with
 * no validation, so any value, null included, is stored and returned unchanged. The tests show
 * EnvironmentVars filling it from the licence key: company becomes ClinicName, telephone becomes
 * PhoneNumber and website becomes WebSite, and the logo is the same Image instance as the key's,
 * not a copy.
 */
using System;
using System.Drawing;

namespace Entities
{
    /// <summary>
    /// The clinic's details, built by EnvironmentVars from the licence key.
    /// </summary>
    public class ClinicInfoEntity
    {
        private String address;
        private String clinicName;
        private String email;
        private String phoneNumber;
        private String webSite;
        private String province;
        private String fax;
        private Image logo;

        public String Address
        {
            get { return address; }
            set { address = value; }
        }
        public String ClinicName
        {
            get { return clinicName; }
            set { clinicName = value; }
        }
        public String Email
        {
            get { return email; }
            set { email = value; }
        }
        public String PhoneNumber
        {
            get { return phoneNumber; }
            set { phoneNumber = value; }
        }
        public String WebSite
        {
            get { return webSite; }
            set { webSite = value; }
        }
        /// <summary>
        /// Carries the key's city, as the tests show, not a separate province field.
        /// </summary>
        public String Province
        {
            get { return province; }
            set { province = value; }
        }
        public String Fax
        {
            get { return fax; }
            set { fax = value; }
        }
        public Image Logo
        {
            get { return logo; }
            set { logo = value; }
        }
    }
}
