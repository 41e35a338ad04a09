/*
 * Builds two settings dialogs directly, without showing them, and reads or sets their private
 * controls through Field. The language test saves the user's language file first and puts it back
 * afterwards.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FQ2_Simulator;
using FQ2_SoftwareCommon;
using Xunit;

namespace Tests
{
    public class DialogTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void SaveProposesAPathPerKindUnderTheSensorsFolder()
        {
            string name = Device.Connected().SensorName();
            using (FQ2_Simulator.SaveFileDialog dialog = new FQ2_Simulator.SaveFileDialog(0, 0, name))
            {
                // The expected folder is the Personal folder plus the sensor's name, and the first
                // check is the path the dialog proposes before any choice.
                string sensorFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\OMRON FQ\SDCard\" + name;
                Assert.Equal(sensorFolder + @"\SCN\Scene.scn", Field<TextBox>(dialog, "txtFilePath").Text);
                // Checking the calibration radio button must both switch SaveFileType and rewrite
                // the proposed path to the CLB folder and file.
                Field<RadioButton>(dialog, "rdoCalibData").Checked = true;
                Assert.Equal(FQ2_Simulator.SaveFileDialog.SAVEDATATYPE.CLBDATA, dialog.SaveFileType);
                Assert.Equal(sensorFolder + @"\CLB\Calibration.clb", Field<TextBox>(dialog, "txtFilePath").Text);
            }
        }

        [Fact]
        public void ChosenLanguageIsUsedAtTheNextStart()
        {
            string setting = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FQ2_SoftwareCommon", "Language.txt");
            // The file's prior bytes are kept, or null if it is absent. finally then restores or
            // deletes it, so the test leaves the next start as it found it.
            byte[] before = File.Exists(setting) ? File.ReadAllBytes(setting) : null;
            try
            {
                using (LanguageSettingForm form = new LanguageSettingForm(new Language("en-US")))
                {
                    Field<ComboBox>(form, "cmbLanguage").SelectedIndex = 4;
                    // The OK handler is called directly with a null sender. A fresh Language must
                    // then read back ko-KR, the culture the test expects at index 4.
                    form.GetType().GetMethod("btnOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                }
                Assert.Equal("ko-KR", new Language("en-US").LoadLanguageCulture());
            }
            finally
            {
                if (before == null)
                {
                    File.Delete(setting);
                }
                else
                {
                    File.WriteAllBytes(setting, before);
                }
            }
        }
    }
}
