/*
 * Declares a callback interface that receives ad events, described only by three strings.
 */
namespace admob
{
	interface IAdmobListener
	{
		void onAdmobEvent(string adtype, string eventName, string paramString); 
	}
}
