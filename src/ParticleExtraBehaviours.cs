using UnityEngine;

public class ParticleExtraBehaviours : MonoBehaviour {
    public Sprite uiSprite;
    public ParticleFollower uiPrefab;
    [SerializeField] Transform uiCanvas;
    ParticleFollower uiImageInstance;

    void OnEnable() {
        // The canvas is looked up on every enable, so an Inspector value for uiCanvas is always
        // replaced; GameControll.instance must already exist here.
        uiCanvas = GameControll.instance.cameraControll.gameHuds.transform;

        if(uiSprite != null) {
            InstanciateUiObject();
        }
    }

    void InstanciateUiObject() {
        InstanciateUiObject(uiSprite);
    }

    /// <summary>
    /// Instancia um objeto Ui associado ao partaicle
    /// </summary>
    /// <param name="sprite"></param>
    public void InstanciateUiObject(Sprite sprite) {
        //Certifica-se que o Canvas exista no scene
        if(uiCanvas != null) {
            // An icon made earlier goes, so the particle keeps only one.
            if(uiImageInstance != null) {
                Destroy(uiImageInstance.gameObject);
            }
            //Instancia o objeto
            uiImageInstance = Instantiate(uiPrefab, uiCanvas, false);
            //Atribui o sprite
            uiImageInstance.image.sprite = sprite;
            //Move o objeto
            Vector2 uiPos = RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position);
            // Screen coordinates are assigned as a world position, which matches the pointer only
            // on a Screen Space Overlay canvas.
            uiImageInstance.rectTransform.position = uiPos;

            // The follower reads this link every frame to track the particle, so it must be set
            // before its first Update.
            uiImageInstance.parent = this;
        }
    }

    /// <summary>
    /// The icon is parented to the canvas, not to this object, so it is not destroyed with the
    /// particle unless removed here.
    /// </summary>
    void OnDestroy() {
        //Caso a imagem não esteja nula use pra destruir a imagem associada ao particle
        if(uiImageInstance == null) {
            return;
        }

        Destroy(uiImageInstance.gameObject);
    }
}
