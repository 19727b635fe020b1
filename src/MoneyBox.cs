/*
 * Moves money between the box total (moneyAll) and carried money in 0.5 steps. Update shows the
 * box total every frame. StartAction opens the box panel with a sound; CompleteAction closes it
 * and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyBox : MonoBehaviour
{
    private AudioSource source;
    public AudioClip openMoneyBox;
    public AudioClip closeMoneyBox;
    public Text moneyInMoneyBoxText;
    public GameObject moneyBox;
    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    public void TakeMoreMoney()
    {
        // Moves money in 0.5 steps while at least 0.5 is there.
        if (GameControllers.instance.valutes.moneyAll >= 0.5f)
        {
            GameControllers.instance.valutes.moneyAll -= 0.5f;
            GameControllers.instance.valutes.money += 0.5f;
        }
    }

    public void GiveMoreMoney()
    {
        // Mirrors TakeMoreMoney: with less than 0.5 carried, e.g. 0.3, nothing moves.
        if (GameControllers.instance.valutes.money >= 0.5f)
        {
            GameControllers.instance.valutes.moneyAll += 0.5f;
            GameControllers.instance.valutes.money -= 0.5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Uses default float formatting, e.g. 2.5 shows as "$2.5".
        moneyInMoneyBoxText.text = "$" + GameControllers.instance.valutes.moneyAll;
    }

    public void StartAction()
    {
        source.PlayOneShot(openMoneyBox);
        moneyBox.SetActive(true);
    }

    public void CompleteAction()
    {
        source.PlayOneShot(closeMoneyBox);
        moneyBox.SetActive(false);
        // Saving happens only here, so transfers made while the box is open are written out only
        // when it closes.
        GameControllers.instance.valutes.SaveValutes();
    }
}
