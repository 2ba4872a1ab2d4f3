using UnityEngine;


public enum DM3D_ITEM
{
	UNLOCK,
	REMOVEADS,	
	ENERGY
};

public class DM3D_Purchase : AM_Purchase
{	
	// Public interface
	//
	
	public static AM_BUY_ERROR BuyItem( DM3D_ITEM item, AM_Purchase.DeferredResultDelegate callback )
	{
		return( AM_Purchase.BuyItem( (int)item, callback ));
	}
	
    /// <summary>
    /// Sets the key and product ids that the base Init and BuyItem read, so this must run before
    /// either.
    /// </summary>
    public static AM_INIT_ERROR Init(AM_Purchase.DeferredResultDelegate callback)
    {
       
            _publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

            _items = new string[] { "superboomandroid", "superboomandroid3", "superboomandroid10", "lockup","noads" }; 
      
        return (AM_Purchase.Init(callback));
    }
}
