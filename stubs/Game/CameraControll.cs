// Stands in for the game's board camera: it takes the HUD's power-up selections, special power-ups, pause, zoom,
// quit, repeat and sound switch, and saves the level won.
using UnityEngine;

public class CameraControll : MonoBehaviour {

    public GameHuds gameHuds;
    public GameObject slowIstance;
    // One per power-up, wand to unicorn: 1 while it is infinite on the level.
    public int[] extraInfinitePowCounter = new int[5];

    public void onBlockPU() {
        GameControll.instance.executeBlockPU = true;
        Debug.Log("CameraControll.onBlockPU");
    }

    public void onRowPU() {
        GameControll.instance.executeRowPU = true;
        Debug.Log("CameraControll.onRowPU");
    }

    public void onColPU() {
        GameControll.instance.executeColPU = true;
        Debug.Log("CameraControll.onColPU");
    }

    public void onAreaPU() {
        GameControll.instance.executeAreaPU = true;
        Debug.Log("CameraControll.onAreaPU");
    }

    public void onColorPU() {
        GameControll.instance.executeColorPU = true;
        Debug.Log("CameraControll.onColorPU");
    }

    public void resetPU() {
        GameControll.instance.executeBlockPU = false;
        GameControll.instance.executeRowPU = false;
        GameControll.instance.executeColPU = false;
        GameControll.instance.executeAreaPU = false;
        GameControll.instance.executeColorPU = false;
        Debug.Log("CameraControll.resetPU");
    }

    public void onFreeze() {
        Debug.Log("CameraControll.onFreeze");
    }

    public void onReverse() {
        Debug.Log("CameraControll.onReverse");
    }

    public void onSkip() {
        Debug.Log("CameraControll.onSkip");
    }

    public void onPush() {
        Debug.Log("CameraControll.onPush");
    }

    public void onSlow() {
        Debug.Log("CameraControll.onSlow");
    }

    public void onSwap() {
        Debug.Log("CameraControll.onSwap");
    }

    public void onChain() {
        Debug.Log("CameraControll.onChain");
    }

    public void onPause() {
        Debug.Log("CameraControll.onPause");
    }

    public void onZoom() {
        Debug.Log("CameraControll.onZoom");
    }

    public void onQuit() {
        Debug.Log("CameraControll.onQuit");
    }

    public void onRepeat() {
        Debug.Log("CameraControll.onRepeat");
    }

    public void onSound(bool on) {
        if (on) {
            GameControll.instance.enableSound();
        }
        else {
            GameControll.instance.disableSound();
        }
        Debug.Log("CameraControll.onSound " + on);
    }

    public void mapLooseConditions() {
        Debug.Log("CameraControll.mapLooseConditions");
    }

    public void saveData() {
        SqlQuery.saveLevel(GameControll.instance.level, GameControll.instance.stars);
        Debug.Log("CameraControll.saveData");
    }
}
