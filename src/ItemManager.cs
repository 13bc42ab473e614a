/*
 * Disables an item button and shows its child 0 while that item's UIManager count is zero, and
 * re-enables it and hides the child while the count is positive. It polls the counts every frame
 * and finds the three buttons by tag at Start. The isMeat, isLighting and isBomb flags make the
 * zero branch run once each time a count reaches zero, while the positive branch runs every frame.
 * A negative count matches neither branch and leaves the button as it was.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    public GameObject meat;
    public GameObject lighting;
    public GameObject bomb;
    bool isMeat;
    bool isLighting;
    bool isBomb;

	void Start ()
    {
        meat = GameObject.FindGameObjectWithTag("Meatbtb");
        lighting = GameObject.FindGameObjectWithTag("Lightingbtb");
        bomb = GameObject.FindGameObjectWithTag("Bombbtb");
    }
	
	void Update ()
    {
        if (UIManager.countMeat == 0 && isMeat == false)
        {
            meat.GetComponent<EachItem>().enabled = false;
            meat.transform.GetChild(0).gameObject.SetActive(true);
            isMeat = true;
        }
        if (UIManager.countMeat > 0)
        {
            meat.GetComponent<EachItem>().enabled = true;
            meat.transform.GetChild(0).gameObject.SetActive(false);
            isMeat = false;
        }

        if (UIManager.countLighting == 0 && isLighting == false)
        {
            lighting.GetComponent<EachItem>().enabled = false;
            lighting.transform.GetChild(0).gameObject.SetActive(true);
            isLighting = true;
        }
        if (UIManager.countLighting > 0)
        {
            lighting.GetComponent<EachItem>().enabled = true;
            lighting.transform.GetChild(0).gameObject.SetActive(false);
            isLighting = false;
        }

        if (UIManager.countBomb == 0 && isBomb == false)
        {
            bomb.GetComponent<EachItem>().enabled = false;
            bomb.transform.GetChild(0).gameObject.SetActive(true);
            isBomb = true;
        }
        if (UIManager.countBomb > 0)
        {
            bomb.GetComponent<EachItem>().enabled = true;
            bomb.transform.GetChild(0).gameObject.SetActive(false);
            isBomb = false;
        }
    }
}
