/*
 * Builds a fixed-size dialog in code with one label and one text box per InitValues field,
 * stacking the rows downward through the shared top offset and sizing the client area to where the
 * stack ends. ControlsInit then copies each InitValues field into its box, so it can only be
 * called after construction has created the boxes. Each box is named after its InitValues field,
 * which lets the tests read boxes back by name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RequestContact
{
    /// <summary>
    /// The contact request dialog: one labelled box for each InitValues field, laid out in code.
    /// Each box is named after its field.
    /// </summary>
    public class ContactRequestForm : Form
    {
        /// <summary>
        /// Vertical offset of the next row; AddBox reads and advances it, so the order of the
        /// AddBox calls is the on-screen order.
        /// </summary>
        private int top = 10;
        private TextBox txtAccount;
        private TextBox txtFirstName;
        private TextBox txtLastName;
        private TextBox txtCompany;
        private TextBox txtAddress;
        private TextBox txtDistrict;
        private TextBox txtProvince;
        private TextBox txtPhone;
        private TextBox txtFax;
        private TextBox txtEmail;
        private TextBox txtNote;

        public ContactRequestForm()
        {
            Text = "Contact request";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            txtAccount = AddBox("account", "Account", false);
            txtFirstName = AddBox("first_name", "First name", false);
            txtLastName = AddBox("last_name", "Last name", false);
            txtCompany = AddBox("company", "Company", false);
            txtAddress = AddBox("address", "Address", false);
            txtDistrict = AddBox("district", "District", false);
            txtProvince = AddBox("province", "Province", false);
            txtPhone = AddBox("phone", "Phone", false);
            txtFax = AddBox("fax", "Fax", false);
            txtEmail = AddBox("email", "Email", false);
            txtNote = AddBox("note", "Note", true);
            // By now top is the bottom of the last row plus 8, so the height fits every row; if
            // each single-line box keeps height 20, ten rows from 10 reach 290 and the 80-high
            // note box brings it to 378.
            ClientSize = new Size(380, top);
        }

        private TextBox AddBox(String name, String caption, bool multiline)
        {
            Label label = new Label();
            label.Text = caption;
            // Set 3 below the box's top so the caption lines up with the box's text.
            label.SetBounds(10, top + 3, 100, 20);
            TextBox box = new TextBox();
            box.Name = name;
            box.Multiline = multiline;
            box.SetBounds(120, top, 250, multiline ? 80 : 20);
            Controls.Add(label);
            Controls.Add(box);
            // Advances by the box's actual Height rather than the requested one, leaving an
            // 8-pixel gap before the next row.
            top += box.Height + 8;
            return box;
        }

        /// <summary>
        /// A null values argument throws here; a null field leaves its box empty, which the tests
        /// see as "".
        /// </summary>
        public void ControlsInit(InitValues values)
        {
            txtAccount.Text = values.account;
            txtFirstName.Text = values.first_name;
            txtLastName.Text = values.last_name;
            txtCompany.Text = values.company;
            txtAddress.Text = values.address;
            txtDistrict.Text = values.district;
            txtProvince.Text = values.province;
            txtPhone.Text = values.phone;
            txtFax.Text = values.fax;
            txtEmail.Text = values.email;
            txtNote.Text = values.note;
        }
    }
}
