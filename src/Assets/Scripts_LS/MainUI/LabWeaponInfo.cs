/*
 * Fills the lab's weapon panel for one fighter with gun, bomb, rocket and fire-weapon stats.
 * SetValue reads the research bonus for each stat and adds it to the fighter's base value, capped
 * at the table maximum. It writes the current value, bonus and maximum into labels through two
 * color-tagged formats. Reload time is the one stat that goes down, so it uses a
 * subtract-and-floor rule and its own format.
 */
using UnityEngine;

public class LabWeaponInfo : MonoBehaviour {

    public UILabel gunName;
    public UILabel[] gunlabel;
    public UILabel gunBulletCnt;
    public UILabel gunAccuracy;
    public UILabel gunDamage;
    public UILabel gunRate;
    public UILabel ReloadTime;

    public UILabel bombName;
    public UILabel[] bomblabel;
    public UILabel bombCnt;
    public UILabel bombAccuracy;
    public UILabel bombDamage;
    public UILabel bombRadius;

    public UILabel rocketName;
    public UILabel[] rocketlabel;
    public UILabel rocketCnt;
    public UILabel rocketAccuracy;
    public UILabel rocketDamage;
    public UILabel rocketRadius;

    public UILabel fireName;
    public UILabel[] firelabel;
    public UILabel fireBulletCnt;
    public UILabel fireAccuracy;
    public UILabel fireDamage;
    public UILabel fireRate;
    public UILabel fireReloadTime;

    public UILabel unlock;

    /// <summary>
    /// Shows the current value, the research bonus in brackets and the maximum; {0:n0} rounds to
    /// whole numbers and adds thousands separators. Example: base 100, bonus 30 and max 120 show
    /// 120(+30) / 120, because the bonus is printed uncapped.
    /// </summary>
    string format = "[8C8AF1FF]{0:n0}[-][AFFF77FF](+{1})[-][8C8AF1FF] / {2:n0}[-]";
    /// <summary>
    /// Used for reload time. The current value is printed without n0, so its decimals stay, and the
    /// bonus is shown as a reduction.
    /// </summary>
    string format2 = "[8C8AF1FF]{0}[-][AFFF77FF](-{1})[-][8C8AF1FF] / {2:n0}[-]";



    /// <summary>
    /// idx indexes TableMgr.fighter and is also passed to GetResearchInstituteData.
    /// </summary>
    public void SetValue(int idx)
    {

        int bulletUp = TableMgr.GetResearchInstituteData(idx, TableMgr.eRESEARCH_TYPE.BULLET_LOAD);
        int bulletPUp = TableMgr.GetResearchInstituteData(idx, TableMgr.eRESEARCH_TYPE.BULLET_POWER);
        // Each stat is its base plus the research bonus, clamped to the fighter's maximum for that
        // stat.
        int bulletCnt = TableMgr.fighter[idx].BulletLoad + bulletUp > TableMgr.fighter[idx].MaxBulletLoad ? TableMgr.fighter[idx].MaxBulletLoad : TableMgr.fighter[idx].BulletLoad + bulletUp;
        int bulletPower = TableMgr.fighter[idx].BulletDPower + bulletPUp > TableMgr.fighter[idx].MaxBulletDPower ? TableMgr.fighter[idx].MaxBulletDPower : TableMgr.fighter[idx].BulletDPower + bulletPUp;

        int bombUp = TableMgr.GetResearchInstituteData(idx, TableMgr.eRESEARCH_TYPE.BOMB_LOAD);
        int bombPUp = TableMgr.GetResearchInstituteData(idx, TableMgr.eRESEARCH_TYPE.BOMB_POWER);
        int bombRUp = TableMgr.GetResearchInstituteData(idx, TableMgr.eRESEARCH_TYPE.BOMB_RADIUS);
        int bombLoad = TableMgr.fighter[idx].BombLoad + bombUp > TableMgr.fighter[idx].MaxBombLoad ? TableMgr.fighter[idx].MaxBombLoad : TableMgr.fighter[idx].BombLoad + bombUp;
        int bombPower = TableMgr.fighter[idx].BombDPower + bombPUp > TableMgr.fighter[idx].MaxBombDPower ? TableMgr.fighter[idx].MaxBombDPower : TableMgr.fighter[idx].BombDPower + bombPUp;
        int bombRange = TableMgr.fighter[idx].BombDRadius + bombRUp > TableMgr.fighter[idx].MaxBombDRadius ? TableMgr.fighter[idx].MaxBombDRadius : TableMgr.fighter[idx].BombDRadius + bombRUp;


        int rocketUp = TableMgr.GetResearchInstituteData(idx, TableMgr.eRESEARCH_TYPE.ROCKET_LOAD);
        int rocketPUp = TableMgr.GetResearchInstituteData(idx, TableMgr.eRESEARCH_TYPE.ROCKET_POWER);
        int rocketRUp = TableMgr.GetResearchInstituteData(idx, TableMgr.eRESEARCH_TYPE.ROCKET_RADIUS);
        int rocketLoad = TableMgr.fighter[idx].RocketLoad + rocketUp > TableMgr.fighter[idx].MaxRocketLoad ? TableMgr.fighter[idx].MaxRocketLoad : TableMgr.fighter[idx].RocketLoad + rocketUp;
        int rocketPower = TableMgr.fighter[idx].RocketDPower + rocketPUp > TableMgr.fighter[idx].MaxRocketDPower ? TableMgr.fighter[idx].MaxRocketDPower : TableMgr.fighter[idx].RocketDPower + rocketPUp;
        int rocketRange = TableMgr.fighter[idx].RocketDRadius + rocketRUp > TableMgr.fighter[idx].MaxRocketDRadius ? TableMgr.fighter[idx].MaxRocketDRadius : TableMgr.fighter[idx].RocketDRadius + rocketRUp;


        int fireBulletUp = TableMgr.GetResearchInstituteData(idx, TableMgr.eRESEARCH_TYPE.FIRE_LOAD);
        int firePowerUp = TableMgr.GetResearchInstituteData(idx, TableMgr.eRESEARCH_TYPE.FIRE_POWER);
        int fireRateUp = TableMgr.GetResearchInstituteData(idx, TableMgr.eRESEARCH_TYPE.FIRE_RATE);
        int fireReloadUp = TableMgr.GetResearchInstituteData(idx, TableMgr.eRESEARCH_TYPE.FIRE_RELOAD);
        int fireBulletLoad = TableMgr.fighter[idx].FireLoad + fireBulletUp > TableMgr.fighter[idx].MaxFireLoad ? TableMgr.fighter[idx].MaxFireLoad : TableMgr.fighter[idx].FireLoad + fireBulletUp;
        int firePower = TableMgr.fighter[idx].FireDPower + firePowerUp > TableMgr.fighter[idx].MaxFireDPower ? TableMgr.fighter[idx].MaxFireDPower : TableMgr.fighter[idx].FireDPower + firePowerUp;
        int fireRateValue = TableMgr.fighter[idx].FireRateOfFire + fireRateUp > TableMgr.fighter[idx].MaxFireRateOfFire ? TableMgr.fighter[idx].MaxFireRateOfFire : TableMgr.fighter[idx].FireRateOfFire + fireRateUp;
        // Reload works the other way: a tenth of the bonus is subtracted, and MaxFireReloadTime
        // acts as the floor. Base 3.0 with bonus 5 gives 2.5, but with a floor of 2.8 it shows
        // 2.8.
        float fireReload = TableMgr.fighter[idx].FireReloadTime - (float)fireReloadUp/10 < TableMgr.fighter[idx].MaxFireReloadTime ? TableMgr.fighter[idx].MaxFireReloadTime : TableMgr.fighter[idx].FireReloadTime - (float)fireReloadUp/10;


        // Only entries 0, 1, 3 and 4 are set, so gunlabel must hold at least five entries.
        gunlabel[0].text = TableMgr.Text_UIGetText(gunlabel[0], (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_LOAD);
        gunlabel[1].text = TableMgr.Text_UIGetText(gunlabel[1], (int)TableMgr.eTEXT_UI.INFO_PRTYC);
        gunlabel[3].text = TableMgr.Text_UIGetText(gunlabel[3], (int)TableMgr.eTEXT_UI.INFO_ROW);
        gunlabel[4].text = TableMgr.Text_UIGetText(gunlabel[4], (int)TableMgr.eTEXT_UI.UPGRADE_INFO_4);

        gunBulletCnt.text = string.Format(format, bulletCnt, bulletUp, TableMgr.fighter[idx].MaxBulletLoad);
        gunDamage.text = string.Format(format, bulletPower, bulletPUp, TableMgr.fighter[idx].MaxBulletDPower);
        // Gun rate and reload come straight from the table, with no research bonus.
        gunRate.text = TableMgr.fighter[idx].RateOfFire.ToString("n0");
        ReloadTime.text = TableMgr.fighter[idx].BulletReloadTime.ToString("n0");

        // The bomb and rocket label arrays each need at least three entries.
        bomblabel[0].text = TableMgr.Text_UIGetText(bomblabel[0], (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_AMOUNT);
        bomblabel[1].text = TableMgr.Text_UIGetText(bomblabel[1], (int)TableMgr.eTEXT_UI.INFO_PRTYC);
        bomblabel[2].text = TableMgr.Text_UIGetText(bomblabel[2], (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_RADIUS);

        bombCnt.text = string.Format(format, bombLoad, bombUp, TableMgr.fighter[idx].MaxBombLoad);
        bombDamage.text = string.Format(format, bombPower, bombPUp, TableMgr.fighter[idx].MaxBombDPower);
        bombRadius.text = string.Format(format, bombRange, bombRUp, TableMgr.fighter[idx].MaxBombDRadius);


        rocketlabel[0].text = TableMgr.Text_UIGetText(rocketlabel[0], (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_AMOUNT);
        rocketlabel[1].text = TableMgr.Text_UIGetText(rocketlabel[1], (int)TableMgr.eTEXT_UI.INFO_PRTYC);
        rocketlabel[2].text = TableMgr.Text_UIGetText(rocketlabel[2], (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_RADIUS);

        rocketCnt.text = string.Format(format, rocketLoad, rocketUp, TableMgr.fighter[idx].MaxRocketLoad);
        rocketDamage.text = string.Format(format, rocketPower, rocketPUp, TableMgr.fighter[idx].MaxRocketDPower);
        rocketRadius.text = string.Format(format, rocketRange, rocketRUp, TableMgr.fighter[idx].MaxRocketDRadius);


        // firelabel is filled like gunlabel, with entries 0, 1, 3 and 4, so it also needs at least
        // five.
        firelabel[0].text = TableMgr.Text_UIGetText(firelabel[0], (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_LOAD);
        firelabel[1].text = TableMgr.Text_UIGetText(firelabel[1], (int)TableMgr.eTEXT_UI.INFO_PRTYC);
        firelabel[3].text = TableMgr.Text_UIGetText(firelabel[3], (int)TableMgr.eTEXT_UI.INFO_ROW);
        firelabel[4].text = TableMgr.Text_UIGetText(firelabel[4], (int)TableMgr.eTEXT_UI.UPGRADE_INFO_4);
        fireBulletCnt.text = string.Format(format, fireBulletLoad, fireBulletUp, TableMgr.fighter[idx].MaxFireLoad);
        fireDamage.text = string.Format(format, firePower, firePowerUp, TableMgr.fighter[idx].MaxFireDPower);
        fireRate.text = string.Format(format, fireRateValue, fireRateUp, TableMgr.fighter[idx].MaxFireRateOfFire);
        // The bonus passed here is divided by ten, matching the reload computation above.
        fireReloadTime.text = string.Format(format2, fireReload, (float)fireReloadUp / 10, TableMgr.fighter[idx].MaxFireReloadTime);
        unlock.text = TableMgr.Text_UIGetText(unlock, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_UNLOCK);
    }
}
