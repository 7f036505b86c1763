/*
 * PlayerPrefs key for the launch and resume count DiceRoller keeps.
 */
namespace Assets.Scripts.PlayerControlls
{
    public class PrefConstants
    {
        public const string TIMES_RUN = "TIMES_RUN";
    }
}
