/*
 * Plain public fields with no defaults, so any field left unset is null.
 * ContactRequestForm.ControlsInit copies each field into the text box named after it.
 */
using System;

namespace RequestContact
{
    /// <summary>
    /// The values that prefill ContactRequestForm.
    /// </summary>
    public class InitValues
    {
        public String account;
        public String address;
        public String company;
        public String district;
        public String email;
        public String fax;
        public String first_name;
        public String last_name;
        public String note;
        public String phone;
        public String province;
    }
}
