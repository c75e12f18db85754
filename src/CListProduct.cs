/*
 * Holds a fixed static catalog of products, with ids, names, descriptions, numeric prices and
 * preformatted price labels, and returns entries by id or at random. The list is shared by all
 * callers. The catalog's own CProduct instances are returned, so changes made through their
 * setters stay in the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CListProduct
{
    private static List<CProduct> _lProducts = new List<CProduct>()
    {
        new CProduct("promo_1","Name promo_1","Desc promo_1",1.0d,"$1.0"),
        new CProduct("promo_2","Name promo_2","Desc promo_2",2.0d,"$2.0"),
        new CProduct("promo_3","Name promo_3","Desc promo_3",3.0d,"$3.0"),
        new CProduct("promo_4","Name promo_4","Desc promo_4",4.0d,"$4.0"),
        new CProduct("bundle_1","Name bundle_1","Desc bundle_1",10.0d,"￥10.00"),
        new CProduct("bundle_2","Name bundle_2","Desc bundle_2",15.0d,"￥15.00"),
        new CProduct("bundle_3","Name bundle_3","Desc bundle_3",40.0d,"￥40.00"),
        new CProduct("bundle_4","Name bundle_4","Desc bundle_4",65.0d,"￥65.00"),
        new CProduct("coins_1","Name coins_1","Desc coins_1",3.0d,"￥3.00"),
        new CProduct("coins_2","Name coins_2","Desc coins_2",6.0d,"￥6.00"),
        new CProduct("coins_3","Name coins_3","Desc coins_3",12.0d,"￥12.00"),
        new CProduct("coins_4","Name coins_4","Desc coins_4",24.0d,"￥24.00"),
        new CProduct("coins_5","Name coins_5","Desc coins_5",36.0d,"￥36.00"),
        new CProduct("coins_6","Name coins_6","Desc coins_6",48.0d,"￥48.00"),
        new CProduct("coins_7","Name coins_7","Desc coins_7",60.0d,"￥60.00"),
        new CProduct("ruleta_espe","Name ruleta_espe","Desc ruleta_espe",17.0d,"$17.0"),
        new CProduct("dlc_pack","Name dlc_pack","Desc dlc_pack",18.0d,"$18.0"),
        new CProduct("time_offer","Name time_offer","Desc time_offer",19.0d,"$19.0")
    };

    public static CProduct getProdutById(string id)
    {
        foreach (CProduct prod in _lProducts)
        {
            // Linear search with string equality; the first match wins, and an unknown or null id
            // gives null.
            if (prod.Id == id) return prod;
        }
        return null;
    }

    public static CProduct getProdutRandom()
    {
        // A new System.Random is made on each call.
        System.Random random = new System.Random();
        // Next's upper bound is exclusive, so with these 18 entries the index runs from 0 to 17.
        return _lProducts[random.Next(0,_lProducts.Count)];
    }
}
