// Stand-in for the Google Mobile Ads plug-in: the namespace that src/MainMenu.cs imports, empty.
namespace GoogleMobileAds.Api
{
}
