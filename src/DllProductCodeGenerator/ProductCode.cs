using System;
using System.Drawing;

namespace DllProductCodeGenerator
{
    /// <summary>
    /// Stand-in for the larger program's licence key, holding only the fields EnvironmentVars reads.
    /// It makes, decodes and checks no key. keyType "0" is a trial key.
    /// </summary>
    public class ProductCode
    {
        public String userID;
        public String address;
        public String company;
        public String district;
        public String email;
        public String fax;
        public String firstName;
        public String lastName;
        public String telephone;
        public String city;
        public String website;
        public String keyType;
        public Image imageLogo;
    }
}
