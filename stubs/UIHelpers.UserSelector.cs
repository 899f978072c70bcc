// Stand-in for the host's person selector: picks a person record from the host's store, or takes a typed
// new name, which adds a record.
using System;
using System.Linq;
using System.Windows.Forms;
using Base;

namespace UIHelpers
{
    public class UserSelector : UserControl
    {
        readonly ComboBox mCombo = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDown };

        public UserSelector()
        {
            Height = mCombo.Height;
            Controls.Add(mCombo);
            Reload();
        }

        void Reload()
        {
            mCombo.Items.Clear();
            foreach (PersonRecord p in DB.Get().All<PersonRecord>().OrderBy(p => p.Name))
                mCombo.Items.Add(p);
        }

        /// <summary>The chosen person; a name typed that no record has yet becomes a new record.</summary>
        public PersonRecord SelectedUser
        {
            get
            {
                string name = mCombo.Text.Trim();
                if (name.Length == 0)
                    return null;
                PersonRecord found = DB.Get().All<PersonRecord>().FirstOrDefault(p => p.Name == name);
                if (found == null)
                {
                    found = new PersonRecord { Name = name };
                    found.CommitModifications();
                    Reload();
                }
                return found;
            }
            set
            {
                Reload();
                mCombo.Text = value == null ? "" : value.Name;
                mCombo.SelectedItem = value == null ? null : mCombo.Items.Cast<PersonRecord>().FirstOrDefault(p => p.Key == value.Key);
            }
        }
    }
}
