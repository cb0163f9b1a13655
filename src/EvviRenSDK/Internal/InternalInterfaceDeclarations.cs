/*
 * Two interfaces tie a game to the EvviRen SDK: IEvviRenAPI lists the calls the game makes, and
 * IEvviRenDelegate lists the events it receives. initWithDelegate is the only link between them,
 * because its parameter is the event interface. Most payloads are untyped Hashtable or ArrayList
 * values, so the compiler does not check their keys and element types.
 */
namespace EvviRenSDK.Internal
{
	using System.Collections;

    public interface IEvviRenAPI
    {
		/// <summary>
		/// Takes the object whose IEvviRenDelegate methods receive the events.
		/// </summary>
		void initWithDelegate(IEvviRenDelegate callback);
		void login();
		void showHubButton(bool bShow);	
		void openHub(string mode,Hashtable data);
		void redeemGUID(string guid);
		void addOwnedItem(string itemId,bool bVirtual, string receipt);
		void addTrophy(string trophy);
		void reportScore(long score);
		void challenge();

		ArrayList getOwnedItems();
		ArrayList getTrophies();
		Hashtable avatarDescription();
		
		void reportProgress(string templateID,Hashtable data);
		void sendMessage(string templateID,Hashtable data, bool bInteractive);
		
		void metric(string metricID,Hashtable data);
		void metricScreen(string screenID);
		void parentGate(Hashtable data);
		
		void sendMove(Hashtable move);
    };

    /// <summary>
    /// Holds the event callbacks that pair with the calls above, for example onRedeemGUIDEvent with
    /// redeemGUID and onAddOwnedItemEvent with addOwnedItem.
    /// </summary>
    public interface IEvviRenDelegate
    {
		void onLoginCompleteEvent();												
		void onLoadingEvent(bool bLoading);
		void onUIOpenEvent();
		void onUICompleteEvent(string mode);
		void onRedeemGUIDEvent(string guid);
		void onAddOwnedItemEvent(bool bSuccess);
		void onParentGateEvent(bool isParent, Hashtable details);
		
		void onUploadCompleteEvent(int uploadId, bool bSuccess, string url);
		void onGameUpdateEvent(Hashtable game);
    };
}
