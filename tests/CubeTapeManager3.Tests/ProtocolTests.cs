using System.Linq;
using Xunit;

namespace CubeTapeManager3.Tests
{
    /// <summary>
    /// Setting values of every type both ways, and the decoders' answers for what the device
    /// does not hold.
    /// </summary>
    public class ProtocolTests
    {
        /// <summary>
        /// The port name has to be set on the STXETX engine before Open, and Open has to succeed
        /// before any controller read or write.
        /// </summary>
        private static ProtocolController Connect()
        {
            ProtocolController prot = ProtocolController.GetProtocolController();
            ELRITRA.STXETX_Prot.GetProt().SetCommPortName(StandInDevice.Port);
            Assert.True(ELRITRA.STXETX_Prot.GetProt().Open(false));
            return prot;
        }

        /// <summary>
        /// Each row gives a key, the text a user would type, and the value's stored form; the RTC
        /// row shows display text becoming year, month, day, 24-hour hour, minute and second.
        /// </summary>
        [Theory]
        [InlineData("EnableSounder", "1", "1")]
        [InlineData("InactivityTimeout", "42", "42")]
        [InlineData("TapeZeroOffset", "-5", "-5")]
        [InlineData("DimWeightFactor", "6543", "6543")]
        [InlineData("SerialNum", "CT99", "CT99")]
        [InlineData("BTMACAddress", "0A 1B 2C 3D 4E 5F", "0A 1B 2C 3D 4E 5F")]
        [InlineData("RTC", "15 Mar 24 2:05:09 PM", "24 3 15 14 5 9")]
        public void SettingValueIsWrittenAndReadBack(string key, string value, string stored)
        {
            using (new StandInDevice())
            {
                ProtocolController prot = Connect();
                CubeTapeSetting setting = CubeTapeConfiguration.GetCubeTapeConfiguration().GetSetting(key);
                setting.SetValue(value);
                Assert.True(prot.WriteSetting(setting));
                // Overwriting the local value first makes the assertions below depend on what the
                // device sent back.
                setting.SetValue("0");
                Assert.True(prot.ReadSetting(setting));
                Assert.Equal(stored, setting.GetStringValue());
                // The display form must match the typed text exactly, so each conversion is
                // checked both ways.
                Assert.Equal(value, setting.GetDisplayValue());
            }
        }

        [Fact]
        public void CommSettingsDialogChangesThePortAndReopensIt()
        {
            using (new StandInDevice())
            {
                ELRITRA.STXETX_Prot engine = ELRITRA.STXETX_Prot.GetProt();
                engine.SetCommPortName(StandInDevice.Port);
                foreach (string baud in new[] { "19200", "38400" })
                {
                    // Set before ConfigureCommPort, whose modal dialog the timer then fills in.
                    UI.When("ConfigureCommsSettings", f =>
                    {
                        UI.Find<System.Windows.Forms.ComboBox>(f, "BaudRateComboBox").Text = baud;
                        UI.Click(f, "OKButton");
                    });
                    Assert.True(engine.ConfigureCommPort());
                    // The settings text shows the new baud and "(Open)", so the port was reopened
                    // after the change; the second pass checks a change away from a rate that was
                    // already set.
                    Assert.Equal("COM1:" + baud + ",8,None,1(Open)", engine.GetCommPortSettings(true));
                }
            }
        }

        [Fact]
        public void WhatTheDeviceDoesNotHoldFails()
        {
            using (new StandInDevice())
            {
                ProtocolController prot = Connect();

                var format = new DataFormatDefinition(9);
                // Definition 9 is not on the device: the read fails and leaves the format empty.
                Assert.False(prot.ReadDataFormatDefinition(ref format));
                Assert.Empty(format.Format);

                var task = new WorkflowTask(9);
                Assert.False(prot.ReadWorkflowTask(ref task));
                // A missing task keeps TemplateID None.
                Assert.Equal(WorkflowTemplate.TemplateID.None, task.TemplateID);

                string record;
                Assert.False(prot.ReadMeasureRecord(500, out record));
                // A record number past those stored gives false together with the error text.
                Assert.Equal("Error:1", record);

                var elevenTasks = Enumerable.Range(1, 11).Select(id => new WorkflowTask(id, WorkflowTemplate.TemplateID.Measure)).ToList();
                // A menu of eleven tasks is refused.
                Assert.False(prot.WriteWorkflowMenu(elevenTasks));

                var alibi = new AlibiRecord();
                int count = 0;
                // The first call passes true and later calls pass false, and the loop stops at the
                // first failed read; the starting memory holds four alibi records.
                for (bool first = true; prot.ReadAlibiRecord(first, ref alibi); first = false)
                {
                    count++;
                }
                Assert.Equal(4, count);
            }
        }
    }
}
