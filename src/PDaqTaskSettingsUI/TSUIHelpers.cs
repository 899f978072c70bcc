using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Base;
using DF;

namespace PDaqTest.PDaqTaskSettingsUI
{
    /// <summary>
    /// What the task-settings editors share: the configuration's sensors and finding a stored
    /// sensor among them, number boxes that refuse what is out of range, and the controls their
    /// layouts are made of.
    /// </summary>
    internal static class TSUIHelpers
    {
        public static IEnumerable<SensorBase> ConfigSensors(PDaqTestMain mainTest)
        {
            if (mainTest == null || mainTest.TCD == null || mainTest.TCD.PCC == null || mainTest.TCD.PCC.Sensors == null)
                return new SensorBase[0];
            return mainTest.TCD.PCC.Sensors;
        }

        // The same object, or a sensor with the same user-assigned name.
        public static bool ContainsSensor(IEnumerable<SensorBase> list, SensorBase sensor)
        {
            if (list == null)
                return false;
            foreach (SensorBase s in list)
                if (ReferenceEquals(s, sensor))
                    return true;
            foreach (SensorBase s in list)
                if (s != null && s.SameUserAssignedNameAs(sensor))
                    return true;
            return false;
        }

        // The same object first; otherwise the sensor with the same user-assigned name.
        public static int IndexOfSensor(IList items, SensorBase sensor)
        {
            if (sensor == null)
                return -1;
            for (int i = 0; i < items.Count; i++)
                if (ReferenceEquals(items[i], sensor))
                    return i;
            for (int i = 0; i < items.Count; i++)
                if (((SensorBase)items[i]).SameUserAssignedNameAs(sensor))
                    return i;
            return -1;
        }

        // Validating handlers: a value out of range or not a number flashes the box and keeps the
        // focus there; a good one is written back in its plain form, and the caller stores it.

        public static bool ValidateInt(TextBox box, int min, int max, CancelEventArgs e, out int value)
        {
            if (int.TryParse(box.Text, out value) && value >= min && value <= max)
            {
                box.Text = value.ToString();
                return true;
            }
            Sysout.FlashControl(box);
            e.Cancel = true;
            return false;
        }

        public static bool ValidateDouble(TextBox box, Predicate<double> accept, CancelEventArgs e, out double value)
        {
            if (double.TryParse(box.Text, out value) && accept(value))
            {
                box.Text = value.ToString();
                return true;
            }
            Sysout.FlashControl(box);
            e.Cancel = true;
            return false;
        }

        public static Label MakeLabel(string name, string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(x, y);
            label.Name = name;
            label.Text = text;
            return label;
        }

        public static TextBox MakeTextBox(string name, int x, int y, int width, int tabIndex, CancelEventHandler validating)
        {
            TextBox box = new TextBox();
            box.Location = new System.Drawing.Point(x, y);
            box.Name = name;
            box.Size = new System.Drawing.Size(width, 20);
            box.TabIndex = tabIndex;
            box.Validating += validating;
            return box;
        }

        public static ComboBox MakeCombo(string name, int x, int y, int width, int tabIndex, EventHandler changed)
        {
            ComboBox combo = new ComboBox();
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Location = new System.Drawing.Point(x, y);
            combo.Name = name;
            combo.Size = new System.Drawing.Size(width, 21);
            combo.TabIndex = tabIndex;
            combo.SelectedIndexChanged += changed;
            return combo;
        }

        public static GroupBox MakeGroup(string name, string text, int x, int y, int width, int height, int tabIndex)
        {
            GroupBox box = new GroupBox();
            box.Location = new System.Drawing.Point(x, y);
            box.Name = name;
            box.Size = new System.Drawing.Size(width, height);
            box.TabIndex = tabIndex;
            box.TabStop = false;
            box.Text = text;
            return box;
        }

        public static CheckedListBox MakeCheckedList(string name, int x, int y, int width, int height, int tabIndex)
        {
            CheckedListBox list = new CheckedListBox();
            list.CheckOnClick = true;
            list.DisplayMember = "UserAssignedName";
            list.IntegralHeight = false;
            list.Location = new System.Drawing.Point(x, y);
            list.Name = name;
            list.Size = new System.Drawing.Size(width, height);
            list.TabIndex = tabIndex;
            return list;
        }

        /// <summary>
        /// Rebuilds the list of ticked sensors in the list box's order. ItemCheck comes before the
        /// box changes, so the new state of e.Index is taken from the event.
        /// </summary>
        public static void TickedSensors(CheckedListBox box, ItemCheckEventArgs e, SensorList ticked)
        {
            ticked.Clear();
            for (int i = 0; i < box.Items.Count; i++)
            {
                bool isChecked = (i == e.Index) ? e.NewValue == CheckState.Checked : box.GetItemChecked(i);
                if (isChecked)
                    ticked.Add((SensorBase)box.Items[i]);
            }
        }
    }
}
