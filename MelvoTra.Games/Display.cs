/*
 * Holds aspect ratio codes as byte constants: the three specific ratios are distinct single bits,
 * and AspetRatioAny (0xFF) sets all eight bits, so it overlaps each of them.
 */
namespace MelvoTra.Games
{
    public class Display
    {
        #region Public Constants

        public const byte AspetRatioAny = 0xFF;
        public const byte AspetRatioOneByOne = 0x02;
        public const byte AspetRatioFourByThree = 0x04;
        public const byte AspetRatioThreeByFour = 0x08;

        #endregion Public Constants

        #region Public Constructors

        public Display()
        {
        }

        #endregion Public Constructors
    }
}
