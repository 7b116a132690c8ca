/*
 * Names the in-app purchase and donation features. The donation names are built once from
 * DonetePrefix at type initialization, as donateFeature_1 to donateFeature_5, so later changes to
 * the prefix leave them as they are.
 */
namespace EltaZo.Libraries.Infrastructure
{
    public class InAppPurchaseFeatureNames
    {
        public InAppPurchaseFeatureNames()
        {
        }

        public static string InAppFeature01 = "inAppFeature_01";

        public static string DonetePrefix = "donateFeature";
        public static string DonateFeature01 = $"{DonetePrefix}_1";
        public static string DonateFeature02 = $"{DonetePrefix}_2";
        public static string DonateFeature03 = $"{DonetePrefix}_3";
        public static string DonateFeature04 = $"{DonetePrefix}_4";
        public static string DonateFeature05 = $"{DonetePrefix}_5";
    }
}
