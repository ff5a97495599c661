/*
 * Tracks the player's health, which starts at 100, and drives the screen overlays and end panels
 * from it. boxTrigger reports heat, cold and pit damage, and Pickup reports the win. Each frame,
 * Update either shows the death screen or tints the overlay for the most recent damage type. Every
 * timeHeal seconds it also adds healAmount, but only while the player is not taking damage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerState : MonoBehaviour
{
    public RawImage hotImage;
    public RawImage coldImage;
    public RawImage darkImage;
    public GameObject endText;
    public GameObject winText;
    float timeHealTemp;
    public float timeHeal = 5;
    public int healAmount = 10;
    int health;
    bool istakingdamage;
    bool isHotHud;
    public GameObject bgMusic;
    public GameObject menuMusic;
    public GameObject hotSounds;
    public GameObject coldSounds;

    // Start is called before the first frame update
    void Start()
    {
        health = 100;
        istakingdamage = false;
        timeHealTemp = timeHeal;
        bgMusic.SetActive(true);
        menuMusic.SetActive(true);
        // All three overlays start fully transparent. Only the alpha channel is ever changed, so
        // the tints set in the editor are kept.
        Color clr = new Color32(0, 0, 0, 0);
        hotImage.color = new Color(hotImage.color.r, hotImage.color.g, hotImage.color.b, clr.a);
        coldImage.color = new Color(coldImage.color.r, coldImage.color.g, coldImage.color.b, clr.a);
        darkImage.color = new Color(darkImage.color.r, darkImage.color.g, darkImage.color.b, clr.a);
        endText.SetActive(false);
        isHotHud = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (health <= 0)
        {
            death();
        }
        else
        {
            updateHud();
        }
        // The heal timer keeps running during damage. With timeHeal 5 and healAmount 10,
        // recovering from 50 to 100 takes 25 s.
        timeHealTemp -= Time.deltaTime;
        if (timeHealTemp < 0)
        {
            timeHealTemp = timeHeal;
            if (health < 100 && (!istakingdamage))
            {
                heal();
            }

        }
    }

    void heal()
    {
        // One heal can go past 100. For example, 95 plus 10 gives 105.
        if (health < 100)
        {
            health += healAmount;
        }
    }

    public void invokeHeat()
    {
        print("invokeHeat");
        health -= 10;
        istakingdamage = true;
        isHotHud = true;
        hotSounds.SetActive(true);
        // This needs a damageAudio component on the same object.
        GetComponent<damageAudio>().playAudio();
    }

    public void leaveHeat()
    {
        istakingdamage = false;
        hotSounds.SetActive(false);
    }

    public void invokeCold()
    {
        print("invokeCold");
        health -= 10;
        istakingdamage = true;
        isHotHud = false;
        coldSounds.SetActive(true);
        GetComponent<damageAudio>().playAudio();
    }

    public void leaveCold()
    {
        istakingdamage = false;
        coldSounds.SetActive(false);
    }

    public void pit()
    {
        health -= 20;
        GetComponent<damageAudio>().playAudio();
    }
    void death()
    {
        print("you have died");
        Color clr = new Color32(0, 0, 0, 255);
        darkImage.color = new Color(darkImage.color.r, darkImage.color.g, darkImage.color.b, clr.a);
        endText.SetActive(true);
        // Freezing scaled time stops timed gameplay. death runs again every frame while health is
        // 0 or less.
        Time.timeScale = 0;
    }

    void updateHud()
    {
        // The alpha rises as health falls: 100 gives 0, 50 gives 100 and 0 gives 200 out of 255.
        // Only the overlay for the latest damage type changes; the other keeps its last alpha.
        Color clr = new Color32(0, 0, 0, (byte)(200 - (health * 2)));

        if (isHotHud)
        {
            hotImage.color = new Color(hotImage.color.r, hotImage.color.g, hotImage.color.b, clr.a);
        }
        else
        {
            coldImage.color = new Color(coldImage.color.r, coldImage.color.g, coldImage.color.b, clr.a);
        }
    }
    public void win()
    {
        Color clr = new Color32(0, 0, 0, 255);
        darkImage.color = new Color(darkImage.color.r, darkImage.color.g, darkImage.color.b, clr.a);
        winText.SetActive(true);
    }
}
