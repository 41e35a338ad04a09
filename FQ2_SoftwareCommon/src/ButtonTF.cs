using System.Windows.Forms;

namespace FQ2_SoftwareCommon
{
    /// <summary>
    /// The flat image button of the simulator's tool bar.
    /// </summary>
    public class ButtonTF : Button
    {
    }
}
