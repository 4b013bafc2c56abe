using UnityEngine;
using LitJson;
using protobean;


/// <summary>
/// Holds the product list reply; ins is an instance property, so a ShopDataLogic is needed to read
/// it.
/// </summary>
class ShopDataLogic
{
    private static ShopDataLogic instance;
    public S2CGetProducts products = null;
    private ShopDataLogic() { }
    public ShopDataLogic ins
    {
        get
        {
            if (instance == null)
            {
                instance = new ShopDataLogic();
            }
            return instance;
        }
    }


}
