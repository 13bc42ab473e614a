/*
 * Lets the player drag an item out of a UI button and drop it into play, with chooseItem choosing
 * meat (1), lighting (2) or bomb (3). OnBeginDrag builds a floating icon per pointer on the parent
 * Canvas and hides the button by scaling it to zero. OnDrag keeps the icon under the pointer.
 * OnEndDrag gives the icon trigger physics, an animator and the item's behaviour component, then
 * spends one unit from UIManager's shared counter and saves it. DelaySetFalse later restores the
 * button and destroys the icon, while the Tang and LuckyTang methods add stock and refresh the
 * labels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Image))]
public class EachItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Set when a meat drop ends; nothing in this class clears it.
    /// </summary>
    public bool isEndDragMeat;
    /// <summary>
    /// Points at whichever EachItem ran Start last, so with several item buttons in a scene only
    /// one of them is reachable here.
    /// </summary>
    public static EachItem instanceEI = null;
    /// <summary>
    /// Besides the drop behaviour, this value picks the icon tag and the cleanup DelaySetFalse
    /// performs, and it is read again when that coroutine fires.
    /// </summary>
    public int chooseItem;
    public GameObject particleSystemBomb; //< hiệu ứng của bomb
    public float timeDelaySetFalse;  // time delay;
    /// <summary>
    /// Target point that MeatLure pulls enemies toward; it rests at (0, 15, 0) whenever no meat is
    /// out.
    /// </summary>
    public Transform meatEndedDrag;
    /// <summary>
    /// Cleared when a meat drop finishes; nothing in this class sets it true.
    /// </summary>
    public bool isMeatUp;
    public Text currentMeatTxt;
    public Text currentLightingTxt;
    public Text currentBombTxt;
    /// <summary>
    /// Indexes 0, 1 and 2 are played for meat, lighting and bomb drops.
    /// </summary>
    public AudioClip[] audiClip;

    AudioSource audiSour;   
    /// <summary>
    /// A value of 1 disables the AudioSource and 0 lets drop sounds play; it is re-read on each
    /// drop, so a changed setting applies without reloading.
    /// </summary>
    int btbSoundInt;  // sound chung
    /// <summary>
    /// Running drop totals saved under "Object5", "Object6" and "Object7" for meat, lighting and
    /// bomb.
    /// </summary>
    int meatAchi;
    int lightingAchi;
    int bombAchi;

    // Gets the layer to always drag items on, if enabled in the editor.
    public bool dragOnSurfaces = true;
    // Keep track of the currently dragged items.
    private Dictionary<int, GameObject> m_DraggingIcons = new Dictionary<int, GameObject>();
    /// <summary>
    /// Per pointer, the RectTransform whose plane converts the screen position into a world
    /// position for the icon.
    /// </summary>
    private Dictionary<int, RectTransform> m_DraggingPlanes = new Dictionary<int, RectTransform>();

    void Awake()
    {
        // Parks the lure target at the same resting point that DelaySetFalse restores, before any
        // MeatLure can read it.
        meatEndedDrag.position = new Vector3(0, 15, 0);
    }
    void Start()
    {
        meatAchi = PlayerPrefs.GetInt("Object5");
        lightingAchi = PlayerPrefs.GetInt("Object6");
        bombAchi = PlayerPrefs.GetInt("Object7");
        btbSoundInt = PlayerPrefs.GetInt("BtbSoundInt");
        audiSour = GetComponent<AudioSource>();
        if (btbSoundInt == 1)
        {
            audiSour.enabled = false;
        }

        // A missing key falls back to the value UIManager already holds.
        UIManager.countMeat = PlayerPrefs.GetInt("countMeat", UIManager.countMeat);
        UIManager.countLighting = PlayerPrefs.GetInt("countLighting", UIManager.countLighting);
        UIManager.countBomb = PlayerPrefs.GetInt("countBomb", UIManager.countBomb);
        
        currentMeatTxt.text = UIManager.countMeat.ToString();
        currentLightingTxt.text = UIManager.countLighting.ToString();
        currentBombTxt.text = UIManager.countBomb.ToString();
        particleSystemBomb.SetActive(false);

        // Assigned only after the labels and the particle object are set up.
        instanceEI = this;
    }
    /// <summary>
    /// Adds one meat, saves it and writes the new total straight into the label, with no counting
    /// animation.
    /// </summary>
    public void TangMeat ()
    {
        UIManager.countMeat += 1;
        PlayerPrefs.SetInt("countMeat", UIManager.countMeat);
        UIManager.countMeat = PlayerPrefs.GetInt("countMeat", UIManager.countMeat);
        currentMeatTxt.text = UIManager.countMeat.ToString();
    }
    public void TangtLigh()
    {
        UIManager.countLighting += 1;
        PlayerPrefs.SetInt("countLighting", UIManager.countLighting);
        UIManager.countLighting = PlayerPrefs.GetInt("countLighting", UIManager.countLighting);
        currentLightingTxt.text = UIManager.countLighting.ToString();
    }
    public void TangtBomb()
    {
        UIManager.countBomb += 1;
        PlayerPrefs.SetInt("countBomb", UIManager.countBomb);
        UIManager.countBomb = PlayerPrefs.GetInt("countBomb", UIManager.countBomb);
        currentBombTxt.text = UIManager.countBomb.ToString();
    }

    /// <summary>
    /// Adds a batch of meat in one save, then animates the label instead of setting it directly.
    /// </summary>
    public void LuckyTangMeat(int meat)
    {
        UIManager.countMeat += meat;
        PlayerPrefs.SetInt("countMeat", UIManager.countMeat);
        UIManager.countMeat = PlayerPrefs.GetInt("countMeat", UIManager.countMeat);
        // Passes the total plus one because the label is floored; with a total of 3 it shows 0, 1,
        // 2 and ends on 3.
        StartCoroutine(UpdateItemsAmount(0, UIManager.countMeat + 1, currentMeatTxt));
    }
    public void LuckyTangtLigh(int ligh)
    {
        UIManager.countLighting += ligh;
        PlayerPrefs.SetInt("countLighting", UIManager.countLighting);
        UIManager.countLighting = PlayerPrefs.GetInt("countLighting", UIManager.countLighting);
        StartCoroutine(UpdateItemsAmount(0, UIManager.countLighting + 1, currentLightingTxt));
    }
    public void LuckyTangtBomb(int bomb)
    {
        UIManager.countBomb += bomb;
        PlayerPrefs.SetInt("countBomb", UIManager.countBomb);
        UIManager.countBomb = PlayerPrefs.GetInt("countBomb", UIManager.countBomb);
        StartCoroutine(UpdateItemsAmount(0, UIManager.countBomb + 1, currentBombTxt));
    }
    /// <summary>
    /// Runs for about 0.5 s and ends on enditem - 1, so callers pass the target plus one.
    /// </summary>
    IEnumerator UpdateItemsAmount(int startitem, int enditem, Text textitem)
    {
        var elapsedTime = 0f;
        while (elapsedTime < 0.5f)
        {
            // Lerp runs from startitem toward enditem as t climbs from 0 toward 1 and is floored;
            // with enditem 4 at t 0.8 it shows floor(3.2) = 3.
            textitem.text = Mathf.Floor(Mathf.Lerp(startitem, enditem, (elapsedTime / 0.5f))).ToString();
            elapsedTime += Time.deltaTime;
            // Waiting for the end of the frame means each pass adds one frame's deltaTime, so the
            // loop takes about 0.5 s whatever the frame rate.
            yield return new WaitForEndOfFrame();
        }
        textitem.text = (enditem - 1).ToString();
    }
    /// <summary>
    /// Stock is read from the Text on child 1, so that label must hold a plain integer or int.Parse
    /// throws.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        

        //Check to see which canvas is associated with the currently dragged icon, because we also want to be able to drag onto other canvases which could be on a different layer.
        int itemNumber = int.Parse(transform.GetChild(1).gameObject.GetComponent<Text>().text);
        // At zero stock no icon is made and the button stays visible, so OnDrag and OnEndDrag find
        // no live entry for this pointer.
        if (itemNumber>0)
        {
            var canvas = FindInParents<Canvas>(gameObject);
            if (canvas == null)
                return;

            // Keyed by pointerId so each touch drags its own icon.
            m_DraggingIcons[eventData.pointerId] = new GameObject("Object Spawm");
            m_DraggingIcons[eventData.pointerId].transform.SetParent(canvas.transform, false);
            m_DraggingIcons[eventData.pointerId].transform.SetAsLastSibling();

            var image = m_DraggingIcons[eventData.pointerId].AddComponent<Image>();
            var group = m_DraggingIcons[eventData.pointerId].AddComponent<CanvasGroup>();
            // Turning off raycast blocking keeps the icon from becoming pointerEnter under itself,
            // so SetDraggedPosition can see the surface below.
            group.blocksRaycasts = false;

            image.sprite = GetComponent<Image>().sprite;
            image.SetNativeSize();
            // The icon is drawn at 1.5 times its native size while dragged; lighting and bomb
            // drops reset it to 1, while meat keeps 1.5.
            m_DraggingIcons[eventData.pointerId].transform.localScale = new Vector3(1.5f, 1.5f, 1f);

            if (chooseItem == 1)
            {
                m_DraggingIcons[eventData.pointerId].gameObject.tag = "Meat";
            }
            if (chooseItem == 2)
            {
                m_DraggingIcons[eventData.pointerId].gameObject.tag = "Lighting";
            }
            if (chooseItem == 3)
            {
                m_DraggingIcons[eventData.pointerId].gameObject.tag = "Bomb";
            }
            
            // The plane starts as the button itself or the whole canvas; SetDraggedPosition may
            // switch it to whatever the pointer is over.
            if (dragOnSurfaces)
                m_DraggingPlanes[eventData.pointerId] = transform as RectTransform;
            else
                m_DraggingPlanes[eventData.pointerId] = canvas.transform as RectTransform;

            SetDraggedPosition(eventData);
            // Hides the button by zero scale rather than deactivating it, so this component keeps
            // receiving the drag events; DelaySetFalse restores scale 1.
            gameObject.transform.localScale = new Vector3(0, 0, 0);
        }

    }

    public void OnDrag(PointerEventData eventData)
    {
        // OnBeginDrag adds no entry for this pointer when stock was zero.
        if (m_DraggingIcons.ContainsKey(eventData.pointerId) && m_DraggingIcons[eventData.pointerId] != null)
            SetDraggedPosition(eventData);
    }

    /// <summary>
    /// If the screen point cannot be projected onto the plane, the icon simply keeps its last
    /// position.
    /// </summary>
    private void SetDraggedPosition(PointerEventData eventData)
    {
        if (dragOnSurfaces && eventData.pointerEnter != null && eventData.pointerEnter.transform as RectTransform != null)
            m_DraggingPlanes[eventData.pointerId] = eventData.pointerEnter.transform as RectTransform;

        var rt = m_DraggingIcons[eventData.pointerId].GetComponent<RectTransform>();
        Vector3 globalMousePos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlanes[eventData.pointerId], eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            rt.position = globalMousePos;
        }
    }

    /// <summary>
    /// Only a pointer with a live icon is acted on, so a drag that began at zero stock spends
    /// nothing.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {

        if (m_DraggingIcons.ContainsKey(eventData.pointerId) && m_DraggingIcons[eventData.pointerId] != null)
        {
            switch (chooseItem)
            {
                case 1:
                    isEndDragMeat = true; // avtive animator vua tha meat
                    btbSoundInt = PlayerPrefs.GetInt("BtbSoundInt");
                    if (btbSoundInt == 0)
                    {
                        audiSour.enabled = true;
                        audiSour.clip = audiClip[0];
                        audiSour.Play();
                    }
                    else
                    {
                        audiSour.enabled = false;
                    }

                    // Counts this drop toward the meat total saved under "Object5".
                    meatAchi += 1;
                    PlayerPrefs.SetInt("Object5", meatAchi);
                    // Moves the lure target to the drop point; MeatLure reads this position to
                    // steer enemies.
                    meatEndedDrag.position = m_DraggingIcons[eventData.pointerId].GetComponent<RectTransform>().position;

                    // A trigger collider plus a Rigidbody2D with zero gravity lets the icon
                    // receive 2D trigger events without falling.
                    BoxCollider2D collider = m_DraggingIcons[eventData.pointerId].AddComponent<BoxCollider2D>();
                    collider.isTrigger = true;

                    Animator animm = m_DraggingIcons[eventData.pointerId].AddComponent<Animator>();
                    // The controller is loaded by path from a Resources folder; a missing asset
                    // leaves the Animator with no controller.
                    animm.runtimeAnimatorController = Resources.Load("Anim/MeatLure") as RuntimeAnimatorController;

                    Rigidbody2D rb = m_DraggingIcons[eventData.pointerId].AddComponent<Rigidbody2D>();
                    rb.gravityScale = 0;

                    m_DraggingIcons[eventData.pointerId].AddComponent<MeatLure>();

                    // tru Meat AND Setfalse
                    UIManager.countMeat -= 1;
                    PlayerPrefs.SetInt("countMeat", UIManager.countMeat);
                    UIManager.countMeat = PlayerPrefs.GetInt("countMeat", UIManager.countMeat);
                    currentMeatTxt.text = UIManager.countMeat.ToString();
                    // The icon reference is passed now because the dictionary entry for this
                    // pointer is set to null at the end of this method.
                    StartCoroutine(DelaySetFalse(timeDelaySetFalse, this.gameObject, m_DraggingIcons[eventData.pointerId]));
                    break;
                case 2:
                    lightingAchi += 1;
                    PlayerPrefs.SetInt("Object6", lightingAchi);
                    Animator anim = m_DraggingIcons[eventData.pointerId].AddComponent<Animator>();
                    // Keeps the drop height but snaps local x to 0, centring the strike
                    // horizontally on its parent canvas.
                    m_DraggingIcons[eventData.pointerId].GetComponent<RectTransform>().localPosition = new Vector3(0, m_DraggingIcons[eventData.pointerId].GetComponent<RectTransform>().localPosition.y, m_DraggingIcons[eventData.pointerId].GetComponent<RectTransform>().localPosition.z);
                    anim.runtimeAnimatorController = Resources.Load("Anim/Lighting") as RuntimeAnimatorController;

                    BoxCollider2D collider2 = m_DraggingIcons[eventData.pointerId].AddComponent<BoxCollider2D>();
                    // A wide 800 by 30 trigger, so one strike covers a horizontal band rather than
                    // a single point.
                    collider2.size = new Vector2(800, 30);
                    collider2.isTrigger = true;
                    Rigidbody2D rb2 = m_DraggingIcons[eventData.pointerId].AddComponent<Rigidbody2D>();
                    rb2.gravityScale = 0;
                    m_DraggingIcons[eventData.pointerId].AddComponent<Lighting>();
                    // Audio 
                    btbSoundInt = PlayerPrefs.GetInt("BtbSoundInt");
                    if (btbSoundInt == 0)
                    {
                        audiSour.enabled = true;
                        audiSour.clip = audiClip[1];
                        audiSour.Play();
                    }
                    else
                    {
                        audiSour.enabled = false;
                    }

                    UIManager.countLighting -= 1;
                    PlayerPrefs.SetInt("countLighting", UIManager.countLighting);
                    UIManager.countLighting = PlayerPrefs.GetInt("countLighting", UIManager.countLighting);
                    currentLightingTxt.text = UIManager.countLighting.ToString();

                    StartCoroutine(DelaySetFalse(timeDelaySetFalse, this.gameObject, m_DraggingIcons[eventData.pointerId]));
                   
                    m_DraggingIcons[eventData.pointerId].transform.localScale = new Vector3(1f, 1f, 1f);
                    break;
                case 3:
                    bombAchi += 1;
                    PlayerPrefs.SetInt("Object7", bombAchi);
                    btbSoundInt = PlayerPrefs.GetInt("BtbSoundInt");
                    if (btbSoundInt == 0)
                    {
                        audiSour.enabled = true;
                        audiSour.clip = audiClip[2];
                        audiSour.Play();
                    }
                    else
                    {
                        audiSour.enabled = false;
                    }

                    CircleCollider2D collider3 = m_DraggingIcons[eventData.pointerId].AddComponent<CircleCollider2D>();
                    collider3.isTrigger = true;
                    Animator anim3 = m_DraggingIcons[eventData.pointerId].AddComponent<Animator>();
                    anim3.runtimeAnimatorController = Resources.Load("Anim/Bomb") as RuntimeAnimatorController;
                    m_DraggingIcons[eventData.pointerId].AddComponent<Bomb>();
                    // The shared particle object is parented to the icon and centred on it;
                    // DelaySetFalse detaches it before the icon is destroyed, so it outlives the
                    // icon.
                    particleSystemBomb.transform.parent = m_DraggingIcons[eventData.pointerId].transform;
                    particleSystemBomb.transform.localPosition = new Vector3(0, 0, 0);
                    particleSystemBomb.SetActive(true);
                    Rigidbody2D rb3 = m_DraggingIcons[eventData.pointerId].AddComponent<Rigidbody2D>();
                    rb3.gravityScale = 0;

                    m_DraggingIcons[eventData.pointerId].transform.localScale = new Vector3(1f, 1f, 1f);

                    UIManager.countBomb -= 1;
                    PlayerPrefs.SetInt("countBomb", UIManager.countBomb);
                    UIManager.countBomb = PlayerPrefs.GetInt("countBomb", UIManager.countBomb);
                    currentBombTxt.text = UIManager.countBomb.ToString();

                    StartCoroutine(DelaySetFalse(timeDelaySetFalse, this.gameObject, m_DraggingIcons[eventData.pointerId]));
                    break;
                default:
                    break;
            }
        }
        // Runs even without a live icon; on an unseen pointer it adds a null entry, which the null
        // checks in OnDrag and here already handle.
        m_DraggingIcons[eventData.pointerId] = null;
    }

    /// <summary>
    /// Waits a seconds, then shows the button again and tears down the dropped icon.
    /// </summary>
    IEnumerator DelaySetFalse(float a, GameObject thisGameObject, GameObject objectSpawm)
    {
        yield return new WaitForSeconds(a);
        thisGameObject.transform.localScale = new Vector3(1, 1, 1);
        // The bomb particles are detached first so that destroying the icon does not destroy them
        // too.
        if (chooseItem == 3)
        {
            particleSystemBomb.transform.parent = null;
            particleSystemBomb.SetActive(false);
        }
        if (chooseItem == 1)
        {
            isMeatUp = false;
            // Returns the lure target to the resting point set in Awake.
            meatEndedDrag.position = new Vector3(0, 15, 0);
        }
        if (audiSour.isPlaying)
        {
            audiSour.Stop();
        }

        // Destroying the icon also removes the MeatLure, Lighting or Bomb component added to it.
        Destroy(objectSpawm);
       
    }
    /// <summary>
    /// Checks go itself, then walks up the parent chain and returns the first T found, or null if
    /// none is found or go is null.
    /// </summary>
    static public T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        var comp = go.GetComponent<T>();

        if (comp != null)
            return comp;

        Transform t = go.transform.parent;
        while (t != null && comp == null)
        {
            comp = t.gameObject.GetComponent<T>();
            t = t.parent;
        }
        return comp;
    }
}
