/*
 * Store product id used to buy and check ad removal.
 */
namespace Assets.Scripts.PlayerControlls
{
    public class BillingProducts
    {
        public const string REMOVE_ADS = "planning_craps_remove_ads";
    }
}
