/*
 * Draws stat bars for six weapons: each frame, every Image's fillAmount is set to a stat value
 * divided by that weapon's own maximum. Nothing in this class changes the stat values, so the bars
 * move only when other code or the inspector edits those fields. The first weaponUI to wake keeps
 * the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class weaponUI : MonoBehaviour
{
    public static weaponUI instance;
    public GameObject NoCoin;
    public GameObject NoGem;
    public GameObject Purchased;

    /// <summary>
    /// Each weapon has three bar images, three current values and three maxima that serve as
    /// divisors.
    /// </summary>
    [Header("1911")]
    public Image AMMO1911;
    public Image DAMAGE1911;
    public Image RANGE1911;
    public float ammo1911;
    public float damage1911;
    public float range1911;
    public float ammo1911total=100;
    public float damage1911total=150;
    public float range1911total=300;

    [Header("mp5")]
    public Image AMMOmp5;
    public Image DAMAGEmp5;
    public Image RANGEmp5;
    public float ammomp5;
    public float damagemp5;
    public float rangemp5;
    public float ammomp5total=150;
    public float damagemp5total=150;
    public float rangemp5total=250;

    [Header("Shotgun")]
    public Image AMMOshotgun;
    public Image DAMAGEshotgun;
    public Image RANGEshotgun;
    public float ammoshotgun;
    public float damageshotgun;
    public float rangeshotgun;
    public float ammoshottotal=150;
    public float damageshottotal=150;
    public float rangeshotguntotal=250;

    [Header("ak47")]
    public Image AMMOak47;
    public Image DAMAGEak47;
    public Image RANGEak47;
    public float ammoak47;
    public float damageak47;
    public float rangeak47;
    public float ammoak47total=150;
    public float damageak47total=150;
    public float rangeak47total=250;

    [Header("M4")]
    public Image AMMOM4;
    public Image DAMAGEM4;
    public Image RANGEM4;
    public float ammoM4;
    public float damageM4;
    public float rangeM4;
    public float ammoM4total=150;
    public float damageM4total=150;
    public float rangeM4total=250;

    [Header("Sniper")]
    public Image AMMOSniper;
    public Image DAMAGESniper;
    public Image RANGESniper;
    public float ammoSniper;
    public float damageSniper;
    public float rangeSniper;
    /// <summary>
    /// The sniper maxima are much larger, so the same raw number fills its bar less: damage 150
    /// fills the 1911 bar completely but the sniper bar only to 150/1100, about 0.14.
    /// </summary>
    public float ammoSnipertotal=50;
    public float damageSnipertotal=1100;
    public float rangeSnipertotal=1700;


  

    
    void Awake()
    {
      
        // Keeps the first instance; later copies leave it unchanged.
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {


        // fillAmount takes values from 0 to 1, so ammo1911 of 50 over a total of 100 gives a half
        // bar. Image clamps values outside that range.
        AMMO1911.fillAmount = ammo1911 / ammo1911total;
        DAMAGE1911.fillAmount = damage1911 / damage1911total;
        RANGE1911.fillAmount = range1911 / range1911total;

        AMMOmp5.fillAmount = ammomp5 / ammomp5total;
        DAMAGEmp5.fillAmount = damagemp5 / damagemp5total;
        RANGEmp5.fillAmount = rangemp5 / rangemp5total;

        AMMOshotgun.fillAmount = ammoshotgun / ammoshottotal;
        DAMAGEshotgun.fillAmount = damageshotgun / damageshottotal;
        RANGEshotgun.fillAmount = rangeshotgun / rangeshotguntotal;

        AMMOM4.fillAmount = ammoM4 / ammoM4total;
        DAMAGEM4.fillAmount = damageM4 / damageM4total;
        RANGEM4.fillAmount = rangeM4 / rangeM4total;

        AMMOak47.fillAmount = ammoak47 / ammoak47total;
        DAMAGEak47.fillAmount = damageak47 / damageak47total;
        RANGEak47.fillAmount = rangeak47 / rangeak47total;

        AMMOSniper.fillAmount = ammoSniper / ammoSnipertotal;
        DAMAGESniper.fillAmount = damageSniper / damageSnipertotal;
        RANGESniper.fillAmount = rangeSniper / rangeSnipertotal;



    }
}
