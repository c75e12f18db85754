/*
 * Plain data holder for one product: id, name, description, numeric price and a price label, each
 * behind a get/set property. The parameterless constructor sets a price of 0 and the label "$0.0".
 */
using UnityEngine;

public class CProduct 
{
    string _id = "";
    string _name = "";
    string _desc = "";
    double _price = 0;
    string _textPrice = "$0.0";

    public string Id { get{ return _id;} set{_id = value;} }
    public string Name { get { return _name; } set { _name = value; } }
    public string Desc { get { return _desc; } set { _desc = value; } }    
    public double Price { get { return _price; } set { _price = value; } }
    public string TextPrice { get { return _textPrice; } set { _textPrice = value; } }

    public CProduct()
    {
        _id = "";
        _name = "";
        _desc = "";
        _price = 0;
        _textPrice = "$0.0";
    }

    public CProduct(string id, string name, string desc, double price, string textPrice)
    {
        _id = id;
        _name = name;
        _desc = desc;
        _price = price;
        // The label is stored as given and is never computed from price.
        _textPrice = textPrice;
    }
}
