// Stands in for the part of GameControll that belongs to the game's own engine (star bonus, NPC release,
// offers' rules, audio after a video, screenshot sharing and the analytics calls); no file shows their rules.
using UnityEngine;

public partial class GameControll {

    // What isValidExtraMove and isValidFlashSale answer.
    public bool validExtraMove = true;
    public bool validFlashSale = false;

    public void calcStarsBonus() {
        Debug.Log("GameControll.calcStarsBonus stars " + stars);
    }

    public void releaseNewCNPCs() {
        Debug.Log("GameControll.releaseNewCNPCs");
    }

    public bool isValidExtraMove() {
        Debug.Log("GameControll.isValidExtraMove " + validExtraMove);
        return validExtraMove;
    }

    public bool isValidFlashSale() {
        Debug.Log("GameControll.isValidFlashSale " + validFlashSale);
        return validFlashSale;
    }

    public void restoreAudioAfterVideo() {
        Debug.Log("GameControll.restoreAudioAfterVideo");
    }

    public void ScreenShootShareProcess(float delay) {
        shareFlag = true;
        Debug.Log("GameControll.ScreenShootShareProcess " + delay);
    }

    public void GA_extraMoves(int cost) {
        Debug.Log("GameControll.GA_extraMoves " + cost);
    }

    public void GA_extraPowerUp(int cost, string item) {
        Debug.Log("GameControll.GA_extraPowerUp " + cost + " " + item);
    }

    /// <summary>
    /// Records the purchase that getPurchasesCount counts.
    /// </summary>
    public void GA_moneyPurchase(int gaCode, int purchaseCode, int onMaxLevel) {
        PlayerPrefs.SetInt("PurchasesCount", PlayerPrefs.GetInt("PurchasesCount") + 1);
        Debug.Log("GameControll.GA_moneyPurchase " + gaCode + " " + purchaseCode + " " + onMaxLevel);
    }

    public void fiksuCost(float cost, int purchaseCode, string currency) {
        Debug.Log("GameControll.fiksuCost " + cost + " " + purchaseCode + " " + currency);
    }

    public void afView(string view, bool shown) {
        Debug.Log("GameControll.afView " + view + " " + shown);
    }
}
