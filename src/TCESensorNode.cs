/*
 * Shows either an "add a sensor" placeholder with no sensor attached, or an existing sensor under
 * its user-assigned name.
 */
using System.Windows.Forms;


namespace PDaqTest
{
    public class TCESensorNode : TreeNode
    {
        DF.SensorBase mSensor;
        public TCESensorNode()
        {
            // A null sensor is how callers can tell the placeholder from a real sensor node.
            this.mSensor = null;

            this.Text = "Add a sensor...";
            this.ImageIndex = 0;
            this.SelectedImageIndex = 0;
        }

        public TCESensorNode(DF.SensorBase sensor)
        {
            this.mSensor = sensor;

            // The sensor must not be null here, because its name is read.
            this.Text = sensor.UserAssignedName;
            this.ImageIndex = 1;
            this.SelectedImageIndex = 1;
        }

        public DF.SensorBase Sensor
        {
            get
            {
               return this.mSensor;
            }
        }
    }
}
