/*
 * Checks that with no licence installed both licence checks fail, the shared trial flag is on and
 * neither static licence flag is set.
 */
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Base_Classes.License;
using Xunit;

namespace Suite.Tests.License
{
    public class LicenceTests
    {
        [Fact]
        public void WithoutAValidLicenceTheProgramIsInTrialMode()
        {
            LicenseLogicReCheck licenceCheck = new LicenseLogicReCheck();
            try
            {
                Assert.False(licenceCheck.CheckForValidLicence());
                Assert.False(licenceCheck.CheckActiveLicence());
                Assert.True(BLShared.IsTrialMode);
                Assert.False(LicenseLogic.p_StaticMINENORLicence || LicenseLogic.p_DealerLicence);
            }
            finally
            {
                // In finally so the checker's timer is disposed even when an assertion throws.
                licenceCheck.DisposeTimer();
            }
        }
    }
}
