/*
 * Shows the sensor kinds returned by SensorBase.AvailableSensorKinds in a list and, on a button
 * click or a double-click, builds a new sensor of the selected kind and passes it to the callback
 * given at construction. The constructor leaves the list empty, so PopulateUI must run before
 * anything can be chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DF;

namespace PDaqTest
{
    /// <summary>
    /// The "Add a sensor..." pane of the configuration editor: lists the sensor kinds the host
    /// provides and hands a new sensor of the chosen kind to the callback.
    /// </summary>
    public class SensorAddPane : UserControl
    {
        private AddSensorCallback mCallback;
        private PDaqTestMain mMainTest;
        private ListBox listBoxKinds = new ListBox();
        private Button buttonAdd = new Button();

        public SensorAddPane(AddSensorCallback callback, PDaqTestMain mainTest)
        {
            mCallback = callback;
            mMainTest = mainTest;

            Label labelTitle = new Label();
            labelTitle.Text = "Choose the kind of sensor to add:";
            labelTitle.Dock = DockStyle.Top;
            labelTitle.Height = 25;

            listBoxKinds.Dock = DockStyle.Fill;
            listBoxKinds.DisplayMember = "Name";
            listBoxKinds.DoubleClick += buttonAdd_Click;

            buttonAdd.Text = "Add Sensor";
            buttonAdd.Dock = DockStyle.Bottom;
            buttonAdd.Click += buttonAdd_Click;

            // The Fill list is added first and the title last because WinForms lays out docked
            // controls from the end of the collection backwards. The title and button therefore
            // claim their edges first, and the list fills what remains.
            Controls.Add(listBoxKinds);
            Controls.Add(buttonAdd);
            Controls.Add(labelTitle);
        }

        public void PopulateUI()
        {
            // Clearing first lets PopulateUI be called again without listing each kind twice.
            listBoxKinds.Items.Clear();
            foreach (SensorBase kind in SensorBase.AvailableSensorKinds())
                listBoxKinds.Items.Add(kind);
            if (listBoxKinds.Items.Count > 0)
                listBoxKinds.SelectedIndex = 0;
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The selected entry only serves as a prototype. Activator builds a fresh object of
            // its runtime type through the parameterless constructor, and throws if there is none.
            // With no selection, nothing is created.
            SensorBase kind = listBoxKinds.SelectedItem as SensorBase;
            if (kind != null)
                mCallback((SensorBase)Activator.CreateInstance(kind.GetType()));
        }
    }
}
