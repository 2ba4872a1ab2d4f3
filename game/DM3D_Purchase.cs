using UnityEngine;


/// <summary>
/// AEROBOMB_1 to REMOVEADS are the indices of their products in _items; ENERGY has no product
/// there. CareTaker, Marshal, ALL and DEMOLITION3D_NO_ADS are the names that callers use for the
/// same products.
/// </summary>
public enum DM3D_ITEM
{
	AEROBOMB_1,
	AEROBOMB_3,
	AEROBOMB_10,
	UNLOCK,
	REMOVEADS,	
	ENERGY,
	CareTaker = AEROBOMB_3,
	Marshal = AEROBOMB_10,
	ALL = UNLOCK,
	DEMOLITION3D_NO_ADS = REMOVEADS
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
