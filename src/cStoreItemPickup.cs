/*
 * While enabled, listens for successful purchases on the sibling cStoreItemIAP. When the bought
 * item is a currency pack, it spawns a UI pickup at this transform with the configured type and
 * destination, carrying the pack's currency amount.
 */
using UnityEngine;

using ElneRex.Store;

[RequireComponent( typeof( cStoreItemIAP ) )]
public class cStoreItemPickup : MonoBehaviour
{
	public cPickupManager.ePickupType m_PickupType = cPickupManager.ePickupType.NOT_SET;
	public cPickupManager.ePickupDestination m_PickupDestination = cPickupManager.ePickupDestination.NOT_SET;

	private cStoreItemIAP m_StoreItem;
	private Transform m_Transform;

	private void Awake()
	{
		m_StoreItem = GetComponent<cStoreItemIAP>();
		m_Transform = transform;
	}

	private void OnDisable()
	{
		m_StoreItem.Unsubscribe( OnPurchaseSuccess );
	}

	private void OnEnable()
	{
		m_StoreItem.Subscribe( OnPurchaseSuccess );
	}

	private void OnPurchaseSuccess( string itemId )
	{
		Soomla.Store.VirtualItem item = Soomla.Store.StoreInfo.GetItemByItemId( itemId );
		// An exact type match: other item types, and any subclass of VirtualCurrencyPack, spawn
		// nothing.
		if ( item.GetType() == typeof( Soomla.Store.VirtualCurrencyPack ) )
		{
			int iAmount = ( (Soomla.Store.VirtualCurrencyPack)item ).CurrencyAmount;
			Spawn( iAmount );
		}
	}

	private void Spawn( int nAmount )
	{
		Main.PickupManager.SpawnUIPickup( m_PickupType, m_PickupDestination, m_Transform, nAmount );
	}
}
