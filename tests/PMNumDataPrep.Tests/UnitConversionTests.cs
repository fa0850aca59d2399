/*
 * Tests CUnitConversion as the forms use it: a value is shown in a text box and read back under a
 * decimal-comma culture, values are checked against title limits, the refusal message is worded,
 * and half-typed text is parsed. Every test depends on the title table that the constructor
 * installs.
 */
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PMNumDataPrep;
using Xunit;

namespace PMNumDataPrep.Tests
{
    public class UnitConversionTests
    {
        public UnitConversionTests()
        {
            // xUnit builds a new instance for each test, so the titles are installed before every
            // test.
            PanSystem.UnitTitles.Install();
        }

        // A value shown in an edit box and read back as the forms do, in a culture with a decimal comma.
        [Fact]
        public void ValueShownAndReadBackIsTheSame()
        {
            CultureInfo ciOld = Thread.CurrentThread.CurrentCulture;
            // The culture is swapped so that formatting and parsing must agree on a decimal comma.
            // The finally block restores the thread's culture for later tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var txtValue = new TextBox();
                var lblUnit = new Label { Text = "-" };
                // 2.5 checks the comma, and 1.5e-10 is small enough to need exponent form.
                // Equality is checked to 12 decimal places.
                foreach (double dValue in new[] { 2.5, 1.5e-10 })
                {
                    CUnitConversion.DisplayParameterValue(CUnitConversion.COMPRESSIBILITY_UNIT, txtValue, lblUnit, dValue);
                    Assert.Equal(dValue, CUnitConversion.fGetDialogValue(txtValue, CUnitConversion.COMPRESSIBILITY_UNIT), 12);
                }
                Assert.Equal("1/psi", lblUnit.Text);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = ciOld;
            }
        }

        [Fact]
        public void ValueOutsideItsTitleLimitsIsRefused()
        {
            var szError = new StringBuilder();
            Assert.True(CUnitConversion.bValidateTitleValue(CUnitConversion.POROSITY_UNIT, 0.2, ref szError));
            Assert.False(CUnitConversion.bValidateTitleValue(CUnitConversion.POROSITY_UNIT, 1.2, ref szError));
            Assert.False(CUnitConversion.bValidateTitleValue(CUnitConversion.PRESSURE_UNIT, -10.0, ref szError));
            // The same builder goes to every call, so this only shows that some refusal wrote
            // text.
            Assert.NotEqual("", szError.ToString());
        }

        // The message for a refused value shows its limits: lower only, upper only, both (title formats "%g", "%.7g")
        [Fact]
        public void RefusedValueMessageShowsTheLimits()
        {
            Assert.Equal("0 < p", szRefusedMessage(CUnitConversion.PRESSURE_UNIT, -10.0));
            TITLE_DATA Porosity = CUnitConversion.GetTitleData(CUnitConversion.POROSITY_UNIT);
            // The expected messages rely on this edit being seen by the later bValidateTitleValue
            // calls.
            Porosity.szExpFormat = "%.7g";
            Assert.Equal("0 < phi <= 1", szRefusedMessage(CUnitConversion.POROSITY_UNIT, 1.2));
            // With iReserved1 zeroed, the expected message drops the lower bound and keeps only
            // the upper one.
            Porosity.iReserved1 = 0;
            Assert.Equal("phi <= 1", szRefusedMessage(CUnitConversion.POROSITY_UNIT, 1.2));
        }

        static string szRefusedMessage(int iTitleID, double dValue)
        {
            var szError = new StringBuilder();
            Assert.False(CUnitConversion.bValidateTitleValue(iTitleID, dValue, ref szError));
            // The message is trimmed because it may end with whitespace that the expected strings
            // omit.
            return szError.ToString().TrimEnd();
        }

        [Fact]
        public void PartialTextReadsAsZero()
        {
            // Text caught mid-typing, such as a lone sign or a dangling exponent, reads as zero. A
            // complete exponent form parses normally.
            Assert.Equal(0.0, CUnitConversion.dValidateValue("-"));
            Assert.Equal(0.0, CUnitConversion.dValidateValue("1e"));
            Assert.Equal(1500.0, CUnitConversion.dValidateValue("1.5e3"));
        }
    }
}
