/*
 * Holds the weapon stat tables as code: each DataGet_W method takes a weapon index and a level,
 * picks a case by index, computes that weapon's numbers from fixed base values plus per-level
 * slopes, and returns them packed into a new float array. W1 and W2 return eight values, while W3
 * and W4 return five, and the five-value layout puts InitSpeed before Interval, so callers must
 * index each family differently. The component exposes itself through a static instance assigned
 * in Start. The methods read no instance state, so any instance gives the same results.
 */
using UnityEngine;


public class DataBaseScript : MonoBehaviour {
	/// <summary>
	/// Static handle to this component; it stays null until this component's Start has run, and a
	/// later Start on another copy overwrites it.
	/// </summary>
	public static DataBaseScript instance;
    
	
	// Use this for initialization
	void Start () 
	{
        
        instance = this;
	}
	
    /// <summary>
    /// Returns a new array of eight values for a first-family weapon: [0] Damage, [1] BulletSpeed,
    /// [2] UpgradeCost, [3] Interval, [4] InitSpeed, [5] MoveSpeedDec, [6] SpecialAbility, [7]
    /// BulletCount. Damage grows linearly with charlv without a cap, while UpgradeCost stops
    /// growing after level 24.
    /// </summary>
    public float[] DataGet_W1(int charnum, int charlv)
    {
        float Damage = 0;
        float BulletSpeed = 0;
        float UpgradeCost = 0;
        float Interval = 0;
        float InitSpeed = 0;
        float MoveSpeedDec = 0;
        float SpecialAbility = 0;
        float BulletCount = 0;
        

       // There is no default case, so an index outside 0 to 11 leaves every local at 0 and the
       // method returns eight zeros; InitSpeed is then never computed, so it never divides by a
       // zero BulletSpeed.
       switch (charnum)
        {
            case 0: // Original
                Damage = 25 + charlv * 2;
                BulletSpeed = 0.24f;
                // Levels above 24 reuse the level-24 cost, so level 24 and level 30 both cost 20 +
                // 96 = 116; a negative level is not clamped and lowers the cost.
                if (charlv <= 24)
                {
                    UpgradeCost = 20 + charlv * 4;
                }
                else
                {
                    UpgradeCost = 20 + (24 * 4);
                }
                Interval = 0;
                // InitSpeed is Damage divided by BulletSpeed: at level 10, Damage is 25 + 20 = 45
                // and InitSpeed is 45 / 0.24, about 187.5.
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 1f;
                SpecialAbility = 0.2f;
                BulletCount = 5;
                break;
            case 1: // Gatling
                // At level 10 this gives 35 + 60 = 95 damage and an InitSpeed of about 95 / 0.28 =
                // 339.3.
                Damage = 35 + charlv * 6;
                BulletSpeed = 0.28f;
                if (charlv <= 24)
                {
                    
                    UpgradeCost = 25 + charlv * 3;
                }
                else
                {
                    
                    UpgradeCost = 25 + (24 * 3);
                }

                Interval = 0;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 3f;
                SpecialAbility = 0.3f;
                BulletCount = 5;
                break;
            case 2: // Machine Gun
                Damage = 30 + charlv * 6;
                BulletSpeed = 1f;
                if (charlv <= 24)
                {
                    
                    // Cost rises by 2 per level, from 8 at level 0 to 56 at level 24 and beyond.
                    UpgradeCost = 8 + charlv * 2;
                }
                else
                {
                    
                    UpgradeCost = 8 + (24 * 2);
                }
                // Interval is 1 here; in this table it is nonzero only for cases 2, 4, 6, 8 and
                // 11.
                Interval = 1f;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 4f;
                SpecialAbility = 0.35f;
                BulletCount = 5;
                break;
            case 3: // Auto Shot
                Damage = 35 + charlv * 7;
                BulletSpeed = 0.15f;
                if (charlv <= 24)
                {
                    
                    UpgradeCost = 40 + charlv * 2;
                }
                else
                {
                    
                    UpgradeCost = 40 + (24 * 2);
                }

                Interval = 0;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 4f;
                SpecialAbility = 0.2f;
                BulletCount = 5;
                break;
            case 4:// Missle
                // At level 5 this gives 250 + 150 = 400 damage and an InitSpeed of about 400 / 0.9
                // = 444.4; BulletCount below is 2 rather than the usual 5.
                Damage = 250 + charlv * 30;
                BulletSpeed = 0.9f;
                if (charlv <= 24)
                {
                    
                    UpgradeCost = 8 + charlv * 2;
                }
                else
                {
                    
                    UpgradeCost = 8 + (24 * 2);
                }

                Interval = 3f;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 5f;
                SpecialAbility = 0.1f;
                BulletCount = 2;
                break;
            case 5: // Machine Gun L
                Damage = 30 + charlv * 8;
                BulletSpeed = 0.2f;
                if (charlv <= 24)
                {
                    
                    UpgradeCost = 50 + charlv * 5;
                }
                else
                {
                    
                    UpgradeCost = 50 + (24 * 5);
                }

                Interval = 0;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 5f;
                SpecialAbility = 0.3f;
                BulletCount = 5;
                break;
            case 6: // Shotgun L
                // With BulletSpeed above 1, InitSpeed falls below Damage: at level 0 it is 300 /
                // 1.2 = 250.
                Damage = 300 + charlv * 30;
                BulletSpeed = 1.2f;
                if (charlv <= 24)
                {
                    
                    UpgradeCost = 7 + charlv * 2;
                }
                else
                {
                    
                    UpgradeCost = 7 + (24 * 2);
                }

                Interval = 2f;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 4f;
                // SpecialAbility is 0 only for this case in the first table.
                SpecialAbility = 0f;
                BulletCount = 1;
                break;
            case 7: // Flame
                Damage = 90 + charlv * 9;
                BulletSpeed = 1.0f;
                if (charlv <= 24)
                {
                  
                    UpgradeCost = 8 + charlv * 2;
                }
                else
                {
                    
                    UpgradeCost = 8 + (24 * 2);
                }
                Interval = 0;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 2f;
                SpecialAbility = 0.3f;
                BulletCount = 5;
                break;
            case 8: // Cat
                Damage = 160 + charlv * 14;
                // At level 2, 160 + 28 = 188 damage gives an InitSpeed of about 188 / 1.5 = 125.3.
                BulletSpeed = 1.5f;
                if (charlv <= 24)
                {
                    
                    UpgradeCost = 6 + charlv * 2;
                }
                else
                {
                   
                    UpgradeCost = 6 + (24 * 2);
                }
                Interval = 3f;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 3f;
                SpecialAbility = 0.1f;
                BulletCount = 2;
                break;
            case 9: // Rifle
                Damage = 30 + charlv * 6;
                BulletSpeed = 0.18f;
                if (charlv <= 24)
                {
                   
                    UpgradeCost = 35 + charlv * 5;
                }
                else
                {
                    
                    UpgradeCost = 35 + (24 * 5);
                }
                Interval = 0;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 3f;
                SpecialAbility = 0.15f;
                BulletCount = 5;
                break;
            case 10: // Sniper
                Damage = 30 + charlv * 10;
                // This is the smallest BulletSpeed in the table, so InitSpeed is largest relative
                // to Damage: at level 0 it is 30 / 0.075 = 400.
                BulletSpeed = 0.075f;
                if (charlv <= 24)
                {
                    
                    UpgradeCost = 60 + charlv * 5;
                }
                else
                {
                    
                    UpgradeCost = 60 + (24 * 5);
                }

                Interval = 0;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 5f;
                SpecialAbility = 0.3f;
                BulletCount = 5;
                break;
            case 11: // Bazooka
                Damage = 80 + charlv * 15;
                BulletSpeed = 1f;
                if (charlv <= 24)
                {
                  
                    UpgradeCost = 12 + charlv * 2;
                }
                else
                {
                    
                    UpgradeCost = 12 + (24 * 2);
                }
                Interval = 1f;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 5f;
                SpecialAbility = 0.35f;
                BulletCount = 1;
                break;         
        }
        // The order of these writes fixes the index layout callers rely on; changing it shifts the
        // fields for all twelve weapons.
        float[] Calc = new float[8];
        Calc[0] = Damage;
        Calc[1] = BulletSpeed;
        Calc[2] = UpgradeCost;
        Calc[3] = Interval;
        Calc[4] = InitSpeed;
        Calc[5] = MoveSpeedDec;
        Calc[6] = SpecialAbility;
        Calc[7] = BulletCount;

        return Calc;
    }
    /// <summary>
    /// Second-family version of DataGet_W1 with the same eight-value layout. Indices 0 to 7 are
    /// handled and any other index returns zeros. Cost slopes are 1 per level, except cases 3 and
    /// 7, which use 2.
    /// </summary>
    public float[] DataGet_W2(int charnum, int charlv)
    {
        
        float Damage = 0;
        float BulletSpeed = 0;
        float UpgradeCost = 0;
        float Interval = 0;
        float InitSpeed = 0;
        float MoveSpeedDec = 0;
        float SpecialAbility = 0;
        float BulletCount = 0;
       switch (charnum)
        {
            case 0: // Jokal
                Damage = 32 + charlv * 6;
                BulletSpeed = 0.8f;
                // Level 24 and above cost 9 + 24 = 33.
                if (charlv <= 24)
                {
                   
                    UpgradeCost = 9 + charlv;
                }
                else
                {
                    
                    UpgradeCost = 9 + (24);
                }
                Interval = 0;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 1f;
                SpecialAbility = 0.2f;
                BulletCount = 3;
                break;
            case 1: // Chang Gun
                // At level 5 this gives 40 + 50 = 90 damage and an InitSpeed of about 90 / 0.7 =
                // 128.6.
                Damage = 40 + charlv*10;
                BulletSpeed = 0.7f;
                if (charlv <= 24)
                {
                   
                    UpgradeCost = 14 + charlv;
                }
                else
                {
                    
                    UpgradeCost =14 + (24);
                }
                Interval = 0;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 2f;
                SpecialAbility = 0.25f;
                BulletCount = 3;
                break;
            case 2: // Rocket Lunm
                Damage = 90 + charlv*18;
                BulletSpeed = 1f;
                if (charlv <= 24)
                {
                   
                    UpgradeCost = 6 + charlv;
                }
                else
                {
                    
                    UpgradeCost = 6 + (24);
                }
                Interval = 0;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 3f;
                SpecialAbility = 0.15f;
                BulletCount = 5;
                break;
            case 3: // Chemi Gun
                Damage = 40 + charlv * 12;
                BulletSpeed = 0.5f;
                if (charlv <= 24)
                {
                  
                    // Cost here rises by 2 per level, so level 10 costs 35 and the cap from level
                    // 24 on is 63.
                    UpgradeCost = 15 + charlv*2;
                }
                else
                {
                   
                    UpgradeCost = 15 + (24*2);
                }
                Interval = 0;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 3f;
                SpecialAbility = 0.15f;
                BulletCount = 5;
                break;
            case 4:// Age Gun
                Damage = 30 + charlv*6;
                BulletSpeed = 0.5f;
                if (charlv <= 24)
                {
                    
                    UpgradeCost = 12 + charlv;
                }
                else
                {
                   
                    UpgradeCost = 12 + (24);
                }
                Interval = 0;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 2f;
                SpecialAbility = 0.15f;
                BulletCount = 4;
                break;
            case 5: // coil Gun
                Damage = 60 + charlv*18;
                BulletSpeed = 0.4f;
                if (charlv <= 24)
                {
                   
                    UpgradeCost = 12 + charlv;
                }
                else
                {
                    
                    UpgradeCost = 12 + (24);
                }
                Interval = 0;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 4f;
                SpecialAbility = 0.25f;
                BulletCount = 4;
                break;
            case 6: // Blaze Gun
                // At level 3, 150 + 60 = 210 damage over a BulletSpeed of 0.2 gives an InitSpeed
                // of about 1050.
                Damage = 150 + charlv*20;
                BulletSpeed = 0.2f;
                if (charlv <= 24)
                {
                   
                    UpgradeCost = 9 + charlv;
                }
                else
                {
                   
                    UpgradeCost = 9 + (24);
                }
                Interval = 1f;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 5f;
                SpecialAbility = 0.15f;
                BulletCount = 4;
                break;
            case 7: // Zonja Gun
                // This case has the largest base and the largest slope in this table; at level 24,
                // damage is 300 + 840 = 1140 and the cost is capped at 10 + 48 = 58.
                Damage = 300 + charlv*35;
                BulletSpeed = 0.9f;
                if (charlv <= 24)
                {
                    
                    UpgradeCost = 10 + charlv * 2;
                }
                else
                {
                    
                    UpgradeCost = 10 + (24 * 2);
                }

                Interval = 0;
                InitSpeed = 1f / BulletSpeed * Damage;
                MoveSpeedDec = 5f;
                SpecialAbility = 0.2f;
                BulletCount = 3;
                break;         
        }
        // Uses the same index layout as the array built in DataGet_W1.
        float[] Calc = new float[8];
        Calc[0] = Damage;
        Calc[1] = BulletSpeed;
        Calc[2] = UpgradeCost;
        Calc[3] = Interval;
        Calc[4] = InitSpeed;
        Calc[5] = MoveSpeedDec;
        Calc[6] = SpecialAbility;
        Calc[7] = BulletCount;
        return Calc;
    }
    /// <summary>
    /// Returns five values for indices 0 to 5 as [0] Damage, [1] BulletSpeed, [2] UpgradeCost, [3]
    /// InitSpeed, [4] Interval; an unknown index returns five zeros.
    /// </summary>
    public float[] DataGet_W3(int charnum, int charlv)
    {
        
        float Damage = 0;
        float BulletSpeed = 0;
        float UpgradeCost = 0;
        float Interval = 0;
        float InitSpeed = 0;

         switch (charnum)
        {
            case 0: // Tachick
                Damage = 30 + charlv*6;
                BulletSpeed = 1f;
                // UpgradeCost is 0 in every case of this table, so no level cap is needed.
                UpgradeCost = 0;
                Interval = 1f;
                InitSpeed = 1f / BulletSpeed * Damage;
                break;
            case 1: // Thor
                Damage = 66 + charlv * 15;
                BulletSpeed = 1.5f;
                UpgradeCost = 0;
                Interval = 2f;
                InitSpeed = 1f / BulletSpeed * Damage;
                break;
            case 2: // Ice
                Damage = 100 + charlv * 20;
                BulletSpeed = 1f;
                UpgradeCost = 0;
                Interval = 3f;
                InitSpeed = 1f / BulletSpeed * Damage;
                break;
            case 3: // Tesla
                // At level 2 this gives 200 + 100 = 300 damage and an InitSpeed of 300 / 2 = 150,
                // with an Interval of 4.
                Damage = 200 + charlv * 50;
                BulletSpeed = 2f;
                UpgradeCost = 0;
                Interval = 4f;
                InitSpeed = 1f / BulletSpeed * Damage;
                break;
            case 4:// Poison
                Damage = 30 + charlv * 8;
                BulletSpeed = 0.75f;
               
                UpgradeCost = 0;
                Interval = 2f;
                InitSpeed = 1f / BulletSpeed * Damage;
                break;
            case 5: // Geyser
                Damage = 50 + charlv*15;
                BulletSpeed = 0.4f;
               
                UpgradeCost = 0;
                Interval = 5f;
                InitSpeed = 1f / BulletSpeed * Damage;
                break;         
        }
        float[] Calc = new float[5];
        Calc[0] = Damage;
        Calc[1] = BulletSpeed;
        Calc[2] = UpgradeCost;
        Calc[3] = InitSpeed;
        Calc[4] = Interval;
        return Calc;
    }

    /// <summary>
    /// Fourth-family table with the same five-value layout as DataGet_W3, handling indices 0 to 3.
    /// BulletSpeed is 1 in every case, so InitSpeed always equals Damage.
    /// </summary>
    public float[] DataGet_W4(int charnum, int charlv)
    {
        
        float Damage = 0;
        float BulletSpeed = 0;
        float UpgradeCost = 0;
        float Interval = 0;
        float InitSpeed = 0;

        switch (charnum)
        {
            case 0: //Brazer
                Damage = 200 + charlv * 10;
                BulletSpeed = 1f;
                // Unlike DataGet_W1 and DataGet_W2, there is no else branch here: for levels above
                // 24, UpgradeCost keeps its initial 0, so case 0 costs 29 at level 24 and 0 at
                // level 25.
                if (charlv <= 24)
                {
                    
                    UpgradeCost = 5 + charlv;
                }
                Interval = 1f;
                InitSpeed = 1f / BulletSpeed * Damage;
                break;
            case 1: // Laser Gun
                Damage = 300 + charlv * 15;
                BulletSpeed = 1f;
                if (charlv <= 24)
                {
                   
                    UpgradeCost = 5 + charlv;
                }
                Interval = 2f;
                InitSpeed = 1f / BulletSpeed * Damage;
                break;
            case 2: // Nuclear
                // At level 3, Damage is 340 + 60 = 400, equal to InitSpeed, and the cost is 10 + 3
                // = 13.
                Damage = 340 + charlv * 20;
                BulletSpeed = 1f;
                if (charlv <= 24)
                {
                    
                    UpgradeCost =10 + charlv;
                }
                Interval = 3f;
                InitSpeed = 1f / BulletSpeed * Damage;
                break;
            case 3: // Crystal
                Damage = 550 + charlv * 25;
                BulletSpeed = 1f;
                if (charlv <= 24)
                {
                   
                    UpgradeCost = 10 + charlv;
                }
                Interval = 5f;
                InitSpeed = 1f / BulletSpeed * Damage;
                break;
                     
        }
        // Same order as DataGet_W3, with InitSpeed at [3] and Interval at [4].
        float[] Calc = new float[5];
        Calc[0] = Damage;
        Calc[1] = BulletSpeed;
        Calc[2] = UpgradeCost;
        Calc[3] = InitSpeed;
        Calc[4] = Interval;
        return Calc;
    }
}
