using UnityEngine;
using LitJson;
using protobean;


/// <summary>
/// Holds the product list reply; ins gives the one shared ShopDataLogic.
/// </summary>
class ShopDataLogic
{
    private static ShopDataLogic instance;
    public S2CGetProducts products = null;
    private ShopDataLogic() { }
    public static ShopDataLogic ins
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
