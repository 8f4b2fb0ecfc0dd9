using System.Windows.Forms;

namespace TimeTableLinking.Utility
{
    /// <summary>
    /// Shown when a database can't be reached: says that the connection failed and closes with OK.
    /// </summary>
    public class FormConnection : Form
    {
        public FormConnection()
        {
            Text = "Kết nối";
            Width = 420;
            Height = 160;
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(new Label { Text = "Không kết nối được với cơ sở dữ liệu.", Dock = DockStyle.Fill });
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
