/*
 * Serializable description of one shop offer: its sprite, id, store product id, currency type,
 * price, and old and new amounts.
 */
using System;
using UnityEngine;

[Serializable]
public class PurchaseProfile
{
    public Sprite image;
    public int id;
    public string purchaseID;
    public MoneyType type;
    public float price;
    public int oldCount;
    public int nowCount;

    public PurchaseProfile GetClone()
    {
        // MemberwiseClone is shallow, so the copy shares the same Sprite reference.
        return (PurchaseProfile) MemberwiseClone();
    }
}
