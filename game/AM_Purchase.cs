/*
 * Wraps Google Play in-app billing behind two static entry points, Init and BuyItem, each of which
 * returns an enum code at once and reports success or failure later through a one-shot callback.
 * Init subscribes to billing and inventory events and starts the plugin. Once billing is reported
 * as supported, the purchase and consume handlers are attached and buying is allowed. A stored
 * callback that is not null marks a request in flight and blocks a second request of the same
 * kind; each handler clears it after calling it. Products at indices above 2 in _items are kept as
 * owned, while lower ones are consumed after purchase so they can be bought again.
 */
using UnityEngine;
using System.Collections.Generic;

public enum AM_INIT_ERROR
{
	OK,
	WAS_INIT,	
	INITIALIZING,
}

public enum AM_BUY_ERROR
{
	OK,
	NO_CALLBACK,	
	NOT_PREVIOUS_COMPLETE,
	WASNT_INIT,
}

public class AM_Purchase
{
	public delegate void DeferredResultDelegate( bool result );
	
	private static bool _wasInit = false;
	
	public static bool wasUnlocked = false;
	
	public static bool wasAdsRemoved = false;
	
	protected static string[] _items;
	
	protected static string _publicKey;

	private static DeferredResultDelegate _initResultCallback;
	private static DeferredResultDelegate _purchaseResultCallback;
	/// <summary>
	/// Index into _items of the product last passed to BuyItem, read by the purchase handlers to
	/// decide whether to consume it; -1 until a purchase starts.
	/// </summary>
	private static int _purchasingItem = -1;
	
	// Accessors
	//
	public static bool canPurchase
	{
		get { return _wasInit; }
	}


    public static AM_INIT_ERROR Init( DeferredResultDelegate callback )
	{
        if( _wasInit )
        {
            Debug.Log( "AM_Purchase: Has been initializated." );
            return( AM_INIT_ERROR.WAS_INIT );
        }		

		if( _initResultCallback != null )
		{
            Debug.Log( "AM_Purchase: Cannot call Init until previous call has returned success or failure." );
            return( AM_INIT_ERROR.INITIALIZING );
		}
		
		// Holding the callback marks Init as in progress until billingSupportedEvent clears it.
		_initResultCallback += callback;
	// Let's go for subscribing to events now.
        GoogleIABManager.billingSupportedEvent += () =>
        {
            billingSupportedEvent(true);
            // and query the inventory to see what we own
            GoogleIAB.queryInventory(_items);
        };
        GoogleIABManager.billingNotSupportedEvent += (string error) =>
        {
            billingSupportedEvent( false );
            // and obviously that means we don't own anything
        };
        GoogleIAB.setAutoVerifySignatures(true);
        GoogleIABManager.queryInventorySucceededEvent += ( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ) =>
        {
            Debug.Log ("queryInventorySucceededEvent");
            foreach (var p in purchases)
            {
                Debug.Log(p);

                // Owned products at indices 3 and 4 of _items set the unlock and no-ads flags;
                // other owned products change nothing here.
                if (p.productId == _items[3])
                {
                    wasUnlocked = true;
                }
                else if (p.productId == _items[4])
                {
                    wasAdsRemoved = true;
                }
            }

            foreach( var s in skus )
            {
                Debug.Log(s);
            }
        };
		GoogleIAB.init( _publicKey );
		return AM_INIT_ERROR.OK;
	}
	
	
	public static AM_BUY_ERROR BuyItem( int item, DeferredResultDelegate callback )
	{
		// A pending init callback means billing has not answered yet, so buying is refused as if
		// Init had not run.
		if( _wasInit == false || _initResultCallback != null )
		{
			Debug.LogError( "AM_Purchase: Wasn't initializated." );
			return( AM_BUY_ERROR.WASNT_INIT );
		}
				
		if( _purchaseResultCallback != null )
		{
	       	Debug.LogError( "AM_Purchase: Cannot call BuyItem until previous call has returned success or failure." );
			return( AM_BUY_ERROR.NOT_PREVIOUS_COMPLETE );
		}
		
		if( callback == null )
		{
	       	Debug.LogError( "AM_Purchase: No callback supplied to BuyItem." );
			return( AM_BUY_ERROR.NO_CALLBACK );
		}				
		
		_purchaseResultCallback += callback;
		_purchasingItem = item;
		// For example, item 1 with the list set by DM3D_Purchase gives product id
		// superboomandroid3.
		var productId = _items[_purchasingItem];		
		GoogleIAB.purchaseProduct( productId );
		return( AM_BUY_ERROR.OK );
	}

	//
	// Private event handlers
	
#pragma warning disable 414
	private static void billingSupportedEvent( bool result )
	{
        if(result) {  
        	// subscribe to other events now
       		GoogleIABManager.purchaseSucceededEvent += purchaseSuccessful;
        	GoogleIABManager.purchaseFailedEvent += purchaseFailed;

            GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceeded;
            GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailed;
            
			_wasInit = true;
		}
		
		if( _initResultCallback != null )
		{
			_initResultCallback(result);
		}
		// Clearing the callback reopens the Init gate; on failure _wasInit stays false, so Init
		// may be called again.
		_initResultCallback = null;
	}
#pragma warning restore 414



	
	private static void purchaseSuccessful( GooglePurchase purchase )
	{
		Debug.Log( "AM_Purchase: Purchased product: " + purchase.productId );
		// Indices 0 to 2 are consumed and their result comes from the consume handlers; higher
		// indices stay owned and succeed here, so item 3 reports true at once.
		if (_purchasingItem > 2)
		{
			if( _purchaseResultCallback != null )
			{
				_purchaseResultCallback(true);
			}
			
			_purchaseResultCallback = null;
			return;
		}
		else
		{
			GoogleIAB.consumeProduct( purchase.productId );
		}
	}
	
	private static void purchaseFailed( string error, int response )
	{
		   Debug.Log( "AM_Purchase: Purchase failed with error: " + response + " " + error );
        // 7: item already owned
        if(response == 7)
        {
			// An owned item above index 2 counts as bought; an owned lower item is consumed, so
			// the flow ends through the consume handlers.
			if (_purchasingItem > 2)
			{
				if( _purchaseResultCallback != null )
				{
					_purchaseResultCallback(true);
				}
				
				_purchaseResultCallback = null;
				return;
			}
			else
			{
				GoogleIAB.consumeProduct( _items[_purchasingItem] );
			}
       	}
        else
        {
        	if( _purchaseResultCallback != null )
			{
				_purchaseResultCallback(false);
			}
			_purchaseResultCallback = null;
        }
	}

    
	private static void consumePurchaseSucceeded( GooglePurchase purchase )
	{
		Debug.Log( "AM_Purchase: Consumed product: " + purchase.productId );
		if( _purchaseResultCallback != null )
		{
			_purchaseResultCallback(true);
		}
		// Clearing the callback lets the next BuyItem call through.
		_purchaseResultCallback = null;
	}
	
	private static void consumePurchaseFailed( string error )
	{
		Debug.Log( "AM_Purchase: Consume failed with error: " + error );
		if( _purchaseResultCallback != null )
		{
			_purchaseResultCallback(false);
		}
		_purchaseResultCallback = null;
	}
}
