/*
 * Turns gameplay events into named statistics, checks them against challenge and achievement
 * goals, and turns completed goals into notifications, gameplay bonuses and achievement reports.
 * Initialize builds a StatsTracker and a GoalTracker that shares it, loads saved progress,
 * subscribes NewNotification to goal completion and registers every goal, attaching each goal's
 * listener to the stats it depends on. The public Register methods write stats under string keys
 * such as the active weapon plus "_zombie_kills". Goal names carry a four-character prefix naming
 * the notification type, which getNotification reads back on completion; the Get*Bonus methods
 * rebuild the same names to ask which challenges are done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// statsTracker, goalTracker, achievementIDs and challengeContext stay null until Initialize runs,
/// so the Register, Restart and Get*Bonus calls that use them need Initialize to have been called
/// first.
/// </summary>
public class ChallengeTracker {
    /// <summary>
    /// Created in Initialize and handed to the GoalTracker constructor, so the goals and this class
    /// hold the same StatsTracker instance; the stat-writing Register methods all go through it.
    /// </summary>
    private StatsTracker statsTracker;
    private GoalTracker goalTracker;
    /// <summary>
    /// Set once in Initialize; Save and Load do nothing while it is false, and a second Initialize
    /// call is skipped because of it.
    /// </summary>
    private bool _initialized=false;
    /// <summary>
    /// Category name such as "Handgun" or "Nail gun" produced by getWeaponCategory; RegisterShoot
    /// prefixes weapon stats with it and the damage and crit bonus lookups build challenge names
    /// from it. Until the first RegisterWeaponChange it is empty, so a zombie kill is counted under
    /// "_zombie_kills", a key no challenge watches.
    /// </summary>
    private string activeWeapon=string.Empty;
    /// <summary>
    /// Pending notifications in arrival order: NewNotification appends, HandleNextNotification
    /// takes index 0 and Restart clears the list, so anything still queued at a restart is never
    /// shown.
    /// </summary>
    private List<Notification> notifications=new List<Notification>();
    /// <summary>
    /// Maps an unprefixed achievement name such as "NINJA(Hard)" to the ID string that
    /// AchievementCompleted passes to OpenFeint_Wrapper.UpdateAchievement. Filled by the Add
    /// methods with Dictionary.Add, which throws on a repeated name.
    /// </summary>
    private Dictionary<string,string> achievementIDs;
    /// <summary>
    /// Maps the full prefixed challenge name, e.g. "C_C_Rifle 500 zombie kills", to the description
    /// text that getChallengeContext shows in the notification window; rebuilt from scratch by each
    /// CreateChallenges call.
    /// </summary>
    private Dictionary<string,string> challengeContext;
    /// <summary>
    /// Message keeps the "C_U_" or "C_C_" prefix for challenges so it can be looked up in
    /// challengeContext, but has the four-character prefix removed for achievements so it matches
    /// the achievementIDs keys.
    /// </summary>
    public struct Notification{
        public NotificationType notificationType;
        public string Message;
    }
    /// <summary>
    /// Unknown is the first member, so a default Notification and any name without a recognised
    /// prefix come out as Unknown; NewNotification does not queue those.
    /// </summary>
    public enum NotificationType{
		Unknown,
        AchievementUnlocked,
        AchievementCompleted,
        ChallengeUnlocked,
        ChallengeCompleted
    }
    /// <summary>
    /// Does no setup; the trackers and maps are created by Initialize.
    /// </summary>
    public ChallengeTracker()
	{
	}
    /// <summary>
    /// Builds the trackers, restores saved data and registers all goals; repeat calls do nothing.
    /// </summary>
    public void Initialize()
	{
        if(!this._initialized){
            statsTracker=new StatsTracker();
            goalTracker=new GoalTracker(statsTracker);
            // The flag has to be set before Load, because Load returns without reading anything
            // while _initialized is false.
            this._initialized=true;
            Load();
            // From here on GoalTracker reports each completed goal name to NewNotification, which
            // uses the name's prefix to decide how the player sees it.
            goalTracker.AddGoalCompleteListener(new GoalTracker.GoalCompletedNotifier(NewNotification));
            // Both creators call goalTracker and statsTracker, so they can only run once the
            // trackers exist; they register goals after Load has restored saved data.
            CreateChallenges();
            CreateAchievements();
        }
		}

    /// <summary>
    /// Registers 88 challenge goals: for each of the four weapons, four kill tiers and five
    /// headshot tiers, each once as completed ("C_C_") and once as unlocked ("C_U_"), plus four
    /// damage-taken and four MedKit tiers in both forms. Completion thresholds are cumulative, so
    /// each tier needs its own count on top of all earlier tiers, and each unlock threshold is one
    /// past the previous tier's completion threshold. Every goal also gets its description through
    /// AddContext.
    /// </summary>
    public void CreateChallenges(){
        string[] nameList=new string[]{
            "Handgun",
            "Rifle",
            "Nail gun",
            "Shotgun"};
        // Replaced on each call, so only the last run's descriptions remain.
        challengeContext=new Dictionary<string, string>();
        // With an empty message getNotificationName returns just the prefix, "C_C_" here and
        // "C_U_" below, which the loop glues onto each challenge name.
        string completedString=getNotificationName(string.Empty,NotificationType.ChallengeCompleted);
        string unlockedString=getNotificationName(string.Empty,NotificationType.ChallengeUnlocked);
        string name;

        // Entries must match getWeaponCategory output exactly, including the space in "Nail gun",
        // because RegisterShoot builds stat keys and the bonus methods build challenge names from
        // that output.
        for(int i=0;i<nameList.Length;i++){
            // Same key RegisterShoot writes for a zombie kill with this weapon active, e.g.
            // "Handgun_zombie_kills".
            string kills=nameList[i]+"_zombie_kills";
            // Produces e.g. "C_C_Handgun 500 zombie kills"; GetDamageBonus rebuilds this exact
            // text to test completion, so the wording here and there has to change together.
            name=completedString+nameList[i]+" 500 zombie kills";
            AddContext(name,"Kill 500 zombies with "+nameList[i]+"\nReward: 1% increased damage of "+nameList[i]);
            // Every challenge check uses total=true, while the per-difficulty achievement checks
            // further down use false; the same flag is passed on to AddListener.
            StatCheck sc=new StatCheck();
            sc.name=kills;
            sc.val=500;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            // The delegate is bound to the StatCheck that sc refers to at this moment; reassigning
            // sc for the next tier leaves this goal's check untouched.
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            // When no listener comes back the goal stays registered but no stat change is wired to
            // it.
            GoalTracker.VoidNoParametresDelegate completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(kills,sc.total,completedGoal);
            }

            // Threshold 1500 is the 500 of the first tier plus this tier's 1.000, so a player with
            // 1200 kills has finished tier one and is still 300 short here.
            name=completedString+nameList[i]+" 1.000 zombie kills";
            AddContext(name,"Kill 1.000 zombies with "+nameList[i]+"\nReward: 1% increased damage of "+nameList[i]);
            sc=new StatCheck();
            sc.name=kills;
            sc.val=1500;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(kills,sc.total,completedGoal);
            }

            // 6500 = 1500 + 5.000; tier three counts on top of the first two.
            name=completedString+nameList[i]+" 5.000 zombie kills";
            AddContext(name,"Kill 5.000 zombies with "+nameList[i]+"\nReward: 2% increased damage of "+nameList[i]);
            sc=new StatCheck();
            sc.name=kills;
            sc.val=6500;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(kills,sc.total,completedGoal);
            }

            // 16500 = 6500 + 10.000, the last kill tier.
            name=completedString+nameList[i]+" 10.000 zombie kills";
            AddContext(name,"Kill 10.000 zombies with "+nameList[i]+"\nReward: 2% increased damage of "+nameList[i]);
            sc=new StatCheck();
            sc.name=kills;
            sc.val=16500;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(kills,sc.total,completedGoal);
            }


            // Unlock goals use the same suffix with the "C_U_" prefix and are met at the first
            // kill (value 1), announcing the 500-kill challenge.
            name=unlockedString+nameList[i]+" 500 zombie kills";
            AddContext(name,"Kill 500 zombies with "+nameList[i]+"\nReward: 1% increased damage of "+nameList[i]);
            sc=new StatCheck();
            sc.name=kills;
            sc.val=1;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(kills,sc.total,completedGoal);
            }

            // Unlocked at 501 kills, one past the 500 that completes tier one, so the next
            // challenge is announced right after the previous one is done; tiers three and four
            // follow at 1501 and 6501.
            name=unlockedString+nameList[i]+" 1.000 zombie kills";
            AddContext(name,"Kill 1.000 zombies with "+nameList[i]+"\nReward: 1% increased damage of "+nameList[i]);
            sc=new StatCheck();
            sc.name=kills;
            sc.val=501;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(kills,sc.total,completedGoal);
            }

            name=unlockedString+nameList[i]+" 5.000 zombie kills";
            AddContext(name,"Kill 5.000 zombies with "+nameList[i]+"\nReward: 2% increased damage of "+nameList[i]);
            sc=new StatCheck();
            sc.name=kills;
            sc.val=1501;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(kills,sc.total,completedGoal);
            }

            name=unlockedString+nameList[i]+" 10.000 zombie kills";
            AddContext(name,"Kill 10.000 zombies with "+nameList[i]+"\nReward: 2% increased damage of "+nameList[i]);
            sc=new StatCheck();
            sc.name=kills;
            sc.val=6501;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(kills,sc.total,completedGoal);
            }


            // RegisterShoot increments this key only when the shot is a headshot and
            // isZombie(target) is true.
            string headshot=nameList[i]+"_zombie_headshots";
            name=completedString+nameList[i]+" 1000 zombie headshots";
            AddContext(name,"Perform 1000 head shots with "+nameList[i]+"\nReward: 1% increased critical chance of "+nameList[i]);
            sc=new StatCheck();
            sc.name=headshot;
            sc.val=1000;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(headshot,sc.total,completedGoal);
            }

            // Cumulative like the kill tiers: 3500 = 1000 + 2500, then 8500, 18500 and 38500 for
            // the next three.
            name=completedString+nameList[i]+" 2500 zombie headshots";
            AddContext(name,"Perform 2500 head shots with "+nameList[i]+"\nReward: 1% increased critical chance of "+nameList[i]);
            sc=new StatCheck();
            sc.name=headshot;
            sc.val=3500;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(headshot,sc.total,completedGoal);
            }

            name=completedString+nameList[i]+" 5000 zombie headshots";
            AddContext(name,"Perform 5000 head shots with "+nameList[i]+"\nReward: 2% increased critical chance of "+nameList[i]);
            sc=new StatCheck();
            sc.name=headshot;
            sc.val=8500;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(headshot,sc.total,completedGoal);
            }

            name=completedString+nameList[i]+" 10000 zombie headshots";
            AddContext(name,"Perform 10000 head shots with "+nameList[i]+"\nReward: 2% increased critical chance of "+nameList[i]);
            sc=new StatCheck();
            sc.name=headshot;
            sc.val=18500;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(headshot,sc.total,completedGoal);
            }

            name=completedString+nameList[i]+" 20000 zombie headshots";
            AddContext(name,"Perform 20000 head shots with "+nameList[i]+"\nReward: 2% increased critical chance of "+nameList[i]);
            sc=new StatCheck();
            sc.name=headshot;
            sc.val=38500;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(headshot,sc.total,completedGoal);
            }


            // Headshot unlocks follow the same one-past rule: 1, then 1001, 3501, 8501 and 18501.
            name=unlockedString+nameList[i]+" 1000 zombie headshots";
            AddContext(name,"Perform 1000 head shots with "+nameList[i]+"\nReward: 1% increased critical chance of "+nameList[i]);
            sc=new StatCheck();
            sc.name=headshot;
            sc.val=1;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(headshot,sc.total,completedGoal);
            }

            name=unlockedString+nameList[i]+" 2500 zombie headshots";
            AddContext(name,"Perform 2500 head shots with "+nameList[i]+"\nReward: 1% increased critical chance of "+nameList[i]);
            sc=new StatCheck();
            sc.name=headshot;
            sc.val=1001;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(headshot,sc.total,completedGoal);
            }

            name=unlockedString+nameList[i]+" 5000 zombie headshots";
            AddContext(name,"Perform 5000 head shots with "+nameList[i]+"\nReward: 2% increased critical chance of "+nameList[i]);
            sc=new StatCheck();
            sc.name=headshot;
            sc.val=3501;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(headshot,sc.total,completedGoal);
            }

            name=unlockedString+nameList[i]+" 10000 zombie headshots";
            AddContext(name,"Perform 10000 head shots with "+nameList[i]+"\nReward: 2% increased critical chance of "+nameList[i]);
            sc=new StatCheck();
            sc.name=headshot;
            sc.val=8501;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(headshot,sc.total,completedGoal);
            }

            name=unlockedString+nameList[i]+" 20000 zombie headshots";
            AddContext(name,"Perform 20000 head shots with "+nameList[i]+"\nReward: 2% increased critical chance of "+nameList[i]);
            sc=new StatCheck();
            sc.name=headshot;
            sc.val=18501;
            sc.total=true;
            sc.comparision=StatComparision.MoreEqual;
            goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(sc.Check));
            completedGoal=goalTracker.GetGoalListener(name);
            if(completedGoal!=null){
                statsTracker.AddListener(headshot,sc.total,completedGoal);
            }
        }

        // RegisterDamageTaken adds to this key only when the source counts as a zombie; this block
        // sits outside the weapon loop, so its four tiers are registered once, not per weapon.
        string damageTaken="player_zombie_damagetaken";
        name=completedString+"10.000 damage taken from zombies";
        AddContext(name,"Take 10.000 of damage from zombies\nReward: Increase your overall health with 5%");
        StatCheck damageSc=new StatCheck();
        damageSc.name=damageTaken;
        damageSc.val=10000;
        damageSc.total=true;
        damageSc.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(damageSc.Check));
        GoalTracker.VoidNoParametresDelegate damageCompletedGoal=goalTracker.GetGoalListener(name);
        if(damageCompletedGoal!=null){
            statsTracker.AddListener(damageTaken,damageSc.total,damageCompletedGoal);
        }

        // 35000 = 10000 + 25.000; the next tiers need 85000 and 185000 in total.
        name=completedString+"25.000 damage taken from zombies";
        AddContext(name,"Take 25.000 of damage from zombies\nReward: Increase your overall health with 5%");
        damageSc=new StatCheck();
        damageSc.name=damageTaken;
        damageSc.val=35000;
        damageSc.total=true;
        damageSc.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(damageSc.Check));
        damageCompletedGoal=goalTracker.GetGoalListener(name);
        if(damageCompletedGoal!=null){
            statsTracker.AddListener(damageTaken,damageSc.total,damageCompletedGoal);
        }

        name=completedString+"50.000 damage taken from zombies";
        AddContext(name,"Take 50.000 of damage from zombies\nReward: Increase your overall health with 10%");
        damageSc=new StatCheck();
        damageSc.name=damageTaken;
        damageSc.val=85000;
        damageSc.total=true;
        damageSc.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(damageSc.Check));
        damageCompletedGoal=goalTracker.GetGoalListener(name);
        if(damageCompletedGoal!=null){
            statsTracker.AddListener(damageTaken,damageSc.total,damageCompletedGoal);
        }

        name=completedString+"100.000 damage taken from zombies";
        AddContext(name,"Take 100.000 of damage from zombies\nReward: Increase your overall health with 10%");
        damageSc=new StatCheck();
        damageSc.name=damageTaken;
        damageSc.val=185000;
        damageSc.total=true;
        damageSc.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(damageSc.Check));
        damageCompletedGoal=goalTracker.GetGoalListener(name);
        if(damageCompletedGoal!=null){
            statsTracker.AddListener(damageTaken,damageSc.total,damageCompletedGoal);
        }


        // Unlocks at 1, 10001, 35001 and 85001 damage, one past each earlier completion threshold.
        name=unlockedString+"10.000 damage taken from zombies";
        AddContext(name,"Take 10.000 of damage from zombies\nReward: Increase your overall health with 5%");
        damageSc=new StatCheck();
        damageSc.name=damageTaken;
        damageSc.val=1;
        damageSc.total=true;
        damageSc.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(damageSc.Check));
        damageCompletedGoal=goalTracker.GetGoalListener(name);
        if(damageCompletedGoal!=null){
            statsTracker.AddListener(damageTaken,damageSc.total,damageCompletedGoal);
        }

        name=unlockedString+"25.000 damage taken from zombies";
        AddContext(name,"Take 25.000 of damage from zombies\nReward: Increase your overall health with 5%");
        damageSc=new StatCheck();
        damageSc.name=damageTaken;
        damageSc.val=10001;
        damageSc.total=true;
        damageSc.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(damageSc.Check));
        damageCompletedGoal=goalTracker.GetGoalListener(name);
        if(damageCompletedGoal!=null){
            statsTracker.AddListener(damageTaken,damageSc.total,damageCompletedGoal);
        }

        name=unlockedString+"50.000 damage taken from zombies";
        AddContext(name,"Take 50.000 of damage from zombies\nReward: Increase your overall health with 10%");
        damageSc=new StatCheck();
        damageSc.name=damageTaken;
        damageSc.val=35001;
        damageSc.total=true;
        damageSc.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(damageSc.Check));
        damageCompletedGoal=goalTracker.GetGoalListener(name);
        if(damageCompletedGoal!=null){
            statsTracker.AddListener(damageTaken,damageSc.total,damageCompletedGoal);
        }

        name=unlockedString+"100.000 damage taken from zombies";
        AddContext(name,"Take 100.000 of damage from zombies\nReward: Increase your overall health with 10%");
        damageSc=new StatCheck();
        damageSc.name=damageTaken;
        damageSc.val=85001;
        damageSc.total=true;
        damageSc.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(damageSc.Check));
        damageCompletedGoal=goalTracker.GetGoalListener(name);
        if(damageCompletedGoal!=null){
            statsTracker.AddListener(damageTaken,damageSc.total,damageCompletedGoal);
        }

        // Key written by RegisterItemUse("MedKit", amount); since amount is added as given, one
        // call can move past several thresholds at once.
        string healItem="MedKit_uses";
        name=completedString+"50 MedKits used";
        AddContext(name,"Use 50 Med kits\nReward: Med kits heals 2% extra");
        StatCheck healSC=new StatCheck();
        healSC.name=healItem;
        healSC.val=50;
        healSC.total=true;
        healSC.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(healSC.Check));
        GoalTracker.VoidNoParametresDelegate healCompletedGoal=goalTracker.GetGoalListener(name);
        if(healCompletedGoal!=null){
            statsTracker.AddListener(healItem,healSC.total,healCompletedGoal);
        }


        // Cumulative again: 150 = 50 + 100, then 400 and 900.
        name=completedString+"100 MedKits used";
        AddContext(name,"Use 100 Med kits\nReward: Med kits heals 2% extra");
        healSC=new StatCheck();
        healSC.name=healItem;
        healSC.val=150;
        healSC.total=true;
        healSC.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(healSC.Check));
        healCompletedGoal=goalTracker.GetGoalListener(name);
        if(healCompletedGoal!=null){
            statsTracker.AddListener(healItem,healSC.total,healCompletedGoal);
        }

        name=completedString+"250 MedKits used";
        AddContext(name,"Use 250 Med kits\nReward: Med kits heals 4% extra");
        healSC=new StatCheck();
        healSC.name=healItem;
        healSC.val=400;
        healSC.total=true;
        healSC.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(healSC.Check));
        healCompletedGoal=goalTracker.GetGoalListener(name);
        if(healCompletedGoal!=null){
            statsTracker.AddListener(healItem,healSC.total,healCompletedGoal);
        }

        name=completedString+"500 MedKits used";
        AddContext(name,"Use 500 Med kits\nReward: Med kits heals 4% extra");
        healSC=new StatCheck();
        healSC.name=healItem;
        healSC.val=900;
        healSC.total=true;
        healSC.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(healSC.Check));
        healCompletedGoal=goalTracker.GetGoalListener(name);
        if(healCompletedGoal!=null){
            statsTracker.AddListener(healItem,healSC.total,healCompletedGoal);
        }


        // getNotificationName gives the same "C_U_" form the weapon loop builds by concatenation,
        // e.g. "C_U_50 MedKits used"; these unlock at 1, 51, 151 and 401 uses.
        name=getNotificationName("50 MedKits used",NotificationType.ChallengeUnlocked);
        AddContext(name,"Use 50 Med kits\nReward: Med kits heals 2% extra");
        healSC=new StatCheck();
        healSC.name=healItem;
        healSC.val=1;
        healSC.total=true;
        healSC.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(healSC.Check));
        healCompletedGoal=goalTracker.GetGoalListener(name);
        if(healCompletedGoal!=null){
            statsTracker.AddListener(healItem,healSC.total,healCompletedGoal);
        }


        name=getNotificationName("100 MedKits used",NotificationType.ChallengeUnlocked);
        AddContext(name,"Use 100 Med kits\nReward: Med kits heals 2% extra");
        healSC=new StatCheck();
        healSC.name=healItem;
        healSC.val=51;
        healSC.total=true;
        healSC.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(healSC.Check));
        healCompletedGoal=goalTracker.GetGoalListener(name);
        if(healCompletedGoal!=null){
            statsTracker.AddListener(healItem,healSC.total,healCompletedGoal);
        }

        name=getNotificationName("250 MedKits used",NotificationType.ChallengeUnlocked);
        AddContext(name,"Use 250 Med kits\nReward: Med kits heals 4% extra");
        healSC=new StatCheck();
        healSC.name=healItem;
        healSC.val=151;
        healSC.total=true;
        healSC.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(healSC.Check));
        healCompletedGoal=goalTracker.GetGoalListener(name);
        if(healCompletedGoal!=null){
            statsTracker.AddListener(healItem,healSC.total,healCompletedGoal);
        }

        name=getNotificationName("500 MedKits used",NotificationType.ChallengeUnlocked);
        AddContext(name,"Use 500 Med kits\nReward: Med kits heals 4% extra");
        healSC=new StatCheck();
        healSC.name=healItem;
        healSC.val=401;
        healSC.total=true;
        healSC.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(name,new GoalTracker.goalDelegate(healSC.Check));
        healCompletedGoal=goalTracker.GetGoalListener(name);
        if(healCompletedGoal!=null){
            statsTracker.AddListener(healItem,healSC.total,healCompletedGoal);
        }

    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException on a repeated name, so every challenge name must be
    /// unique; here each one includes the prefix, the weapon or category, and the tier.
    /// </summary>
    private void AddContext(string name, string context){
        challengeContext.Add(name, context);
    }

    /// <summary>
    /// Returns the description registered under the full prefixed name; only names absent from
    /// challengeContext fall through to the generic lines chosen by substring. For example
    /// "C_C_Shotgun 500 zombie kills" hits the dictionary, while an unregistered completed name
    /// containing "zombie kills" gets "So now your damage done is higher!". Each fallback line
    /// starts with a newline.
    /// </summary>
    private string getChallengeContext(string challengeName,bool unlocked){
        string context;
        if(challengeContext.TryGetValue(challengeName,out context)){
            return context;
        }
        // Substrings are tested in a fixed order and the first match wins; unlocked selects the
        // wording that announces a reward to come, otherwise the wording for one just earned.
        if(unlocked){
            if(challengeName.Contains("zombie headshots")){
                return "\n"+"To increase your crit chance!";
            }
            if(challengeName.Contains("zombie kills")){
                return "\n"+"To increase your damage done!";
            }
            if(challengeName.Contains("damage done")){
                return "\n"+"To increase something unknown!";
            }
            if(challengeName.Contains("damage taken")){
                return "\n"+"To increase your maximum health!";
            }
            if(challengeName.Contains("MedKits")){
                return "\n"+"To heal more from MedKits!";
            }
            // A name matching no substring is logged and still gets a generic line rather than an
            // error.
            Debug.Log("Unknown Challenge: "+challengeName);
            return "\n"+"To become more awesome!";
        }else{
            if(challengeName.Contains("zombie headshots")){
                return "\n"+"So now your chance to crit is higher!";
            }
            if(challengeName.Contains("zombie kills")){
                return "\n"+"So now your damage done is higher!";
            }
            if(challengeName.Contains("damage done")){
                return "\n"+"So now there is an unknown improvement!";
            }
            if(challengeName.Contains("damage taken")){
                return "\n"+"So now your health is higher!";
            }
            if(challengeName.Contains("MedKits")){
                return "\n"+"So now the amount healed is higher!";
            }
            Debug.Log("Unknown Challenge: "+challengeName);
            return "\n"+"Now you are more awesome!";
        }
    }

    /// <summary>
    /// Returns the first weapon word found in the message, testing in the order written, or an
    /// empty string when none appears.
    /// </summary>
    private string getWeaponName(string message){
        if(message.Contains("Handgun")){
            return "Handgun";
        }
        if(message.Contains("Machinegun")){
            return "Machinegun";
        }
        if(message.Contains("Rifle")){
            return "Rifle";
        }
        if(message.Contains("Shotgun")){
            return "Shotgun";
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns an empty string whatever the message.
    /// </summary>
    private string getValue(string message){
        return string.Empty;
    }

    /// <summary>
    /// Registers 31 achievement goals: ten families with Easy, Normal and Hard variants plus one in
    /// AddOthers. Within a family the variants share the progress condition but differ in the
    /// required difficulty value (0, 1 or 2) and, for NINJA, in the streak length. Each variant's
    /// ID goes into the fresh achievementIDs map.
    /// </summary>
    private void CreateAchievements(){
        achievementIDs=new Dictionary<string, string>();
        Debug.Log("ADD ACHIEVEMENTS");
        AddRonnyRaygun();
        AddTrueOswald();
        AddPinHead();
        AddPrancyDancer();
        AddDodgyGeezer();
        AddNinja();
        AddIAmARobot();
        AddUnstopable();
        AddCabinBossKiller();
        AddPetaChamp();
        AddOthers();
    }

    /// <summary>
    /// Each variant follows the same steps: register Goal.Completed under the "A_C_" name, fetch
    /// that goal's listener, fill in the stat checks, attach the listener to the stat that should
    /// trigger evaluation, and record the ID. Here the Handgun kill count must reach 150 at the
    /// matching difficulty.
    /// </summary>
    private void AddRonnyRaygun(){
        //EASY
        string target="";
        string nameVariant="RONNY RAYGUN(Easy)";
        string notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        string apiID="1511792";
        Goal achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        // Slot 0 holds the progress check and slot 1 the difficulty check.
        achievementGoal.statChecks=new StatCheck[2];

        // The goal is registered before its checks exist; the slots are filled afterwards through
        // achievementGoal.
        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        GoalTracker.VoidNoParametresDelegate callback=goalTracker.GetGoalListener(notificationName);
        // If no listener is returned, both slots stay null and no stat is wired to the goal, yet
        // the ID below is still recorded.
        if(callback!=null){
            target="Handgun_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=150;
            // total=false here, unlike the challenge checks, and the same flag goes to
            // AddListener.
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            // Only the kill stat gets the listener; the difficulty check is not subscribed, so a
            // difficulty change on its own does not invoke this goal's listener.
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            // Easy requires difficulty 0; RegisterDifficultyChange writes this stat, and the
            // Normal and Hard variants use 1 and 2.
            achievementGoal.statChecks[1].val=0;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        // Keyed by the unprefixed name, which is what getNotification leaves in Message after
        // removing "A_C_".
        achievementIDs.Add(nameVariant,apiID);

        //NORMAL
        nameVariant="RONNY RAYGUN(Normal)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1511782";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="Handgun_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=150;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            // Normal variant: the same 150 kills, with difficulty equal to 1.
            achievementGoal.statChecks[1].val=1;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //HARD
        nameVariant="RONNY RAYGUN(Hard)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1508762";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="Handgun_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=150;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            // Hard variant: difficulty must equal 2.
            achievementGoal.statChecks[1].val=2;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);
    }

    /// <summary>
    /// Same three-variant layout as AddRonnyRaygun, counting Rifle kills to 150 at each difficulty.
    /// </summary>
    private void AddTrueOswald() {
        //EASY
        string target="";
        string nameVariant="TRUE OSWALD(Easy)";
        string notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        string apiID="1511812";
        Goal achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        GoalTracker.VoidNoParametresDelegate callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="Rifle_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=150;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=0;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //NORMAL
        nameVariant="TRUE OSWALD(Normal)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1508772";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="Rifle_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=150;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=1;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //HARD
        nameVariant="TRUE OSWALD(Hard)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1511822";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="Rifle_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=150;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=2;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);
    }

    /// <summary>
    /// Counts "Nail gun_zombie_kills", the key RegisterShoot produces after getWeaponCategory maps
    /// "Nailgun" to "Nail gun".
    /// </summary>
    private void AddPinHead() {
        //EASY
        string target="";
        string nameVariant="PIN HEAD(Easy)";
        string notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        string apiID="1508782";
        Goal achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        GoalTracker.VoidNoParametresDelegate callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="Nail gun_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=150;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=0;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //NORMAL
        nameVariant="PIN HEAD(Normal)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1508792";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="Nail gun_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=150;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=1;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //HARD
        nameVariant="PIN HEAD(Hard)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1508802";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="Nail gun_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=150;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=2;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);
    }

    /// <summary>
    /// dodgeDMG_zombie_kills works as a streak: RegisterShoot adds one per kill and
    /// RegisterDamageTaken sets it back to 0, so 25 kills in a row without being hit reach this
    /// count.
    /// </summary>
    private void AddPrancyDancer() {
        //EASY
        string target="";
        string nameVariant="PRANCY DANCER(Easy)";
        string notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        string apiID="1511962";
        Goal achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        GoalTracker.VoidNoParametresDelegate callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="dodgeDMG_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=25;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=0;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //NORMAL
        nameVariant="PRANCY DANCER(Normal)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1511952";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="dodgeDMG_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=25;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=1;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
            // Unlike the Easy variant, Normal and Hard also attach the listener to difficulty, so
            // a difficulty change triggers this goal's listener as well.
            statsTracker.AddListener(target,achievementGoal.statChecks[1].total,callback);
        }
        achievementIDs.Add(nameVariant,apiID);

        //HARD
        nameVariant="PRANCY DANCER(Hard)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1511942";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="dodgeDMG_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=25;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=2;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
            statsTracker.AddListener(target,achievementGoal.statChecks[1].total,callback);
        }
        achievementIDs.Add(nameVariant,apiID);
    }

    /// <summary>
    /// Same streak stat as AddPrancyDancer, with a length of 50 for every difficulty.
    /// </summary>
    private void AddDodgyGeezer() {
        //EASY
        string target="";
        string nameVariant="DODGY GEEZER(Easy)";
        string notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        string apiID="1511992";
        Goal achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        GoalTracker.VoidNoParametresDelegate callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="dodgeDMG_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=50;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=0;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //NORMAL
        nameVariant="DODGY GEEZERR(Normal)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1511982";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="dodgeDMG_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=50;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=1;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //HARD
        nameVariant="DODGY GEEZER(Hard)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1511972";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="dodgeDMG_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=50;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=2;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);
    }

    /// <summary>
    /// Streak of dodgeDMG_zombie_kills again, but the length varies: 50 on Easy, 25 on Normal, 100
    /// on Hard. So on Hard a streak of 60 is not enough, while on Normal 25 already is.
    /// </summary>
    private void AddNinja() {
        //EASY
        string target="";
        string nameVariant="NINJA(Easy)";
        string notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        string apiID="1512032";
        Goal achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        GoalTracker.VoidNoParametresDelegate callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="dodgeDMG_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=50;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=0;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //NORMAL
        nameVariant="NINJA(Normal)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1512022";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="dodgeDMG_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=25;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=1;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //HARD
        nameVariant="NINJA(Hard)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1512002";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="dodgeDMG_zombie_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=100;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=2;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);
    }

    /// <summary>
    /// Three checks: wave equal to 10, Large_MedKit_uses compared against 0, and difficulty. Only
    /// the wave stat gets the listener, so this goal is triggered when the wave changes.
    /// </summary>
    private void AddIAmARobot() {
        //EASY
        string target="";
        string nameVariant="I AM A ROBOT(Easy)";
        string notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        string apiID="1511882";
        Goal achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[3];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        GoalTracker.VoidNoParametresDelegate callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="wave";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=10;
            achievementGoal.statChecks[0].total=false;
            // RegisterWaveChange stores wave+1, so this matches when it is called with 9.
            achievementGoal.statChecks[0].comparision=StatComparision.Equal;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="Large_MedKit_uses";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            // Large_MedKit_uses grows through RegisterItemUse("Large_MedKit", n) and is compared
            // LessEqual against 0.
            achievementGoal.statChecks[1].val=0;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.LessEqual;

            target="difficulty";
            achievementGoal.statChecks[2]=new StatCheck();
            achievementGoal.statChecks[2].name=target;
            achievementGoal.statChecks[2].val=0;
            achievementGoal.statChecks[2].total=false;
            achievementGoal.statChecks[2].comparision=StatComparision.Equal;
        }else{
            Debug.Log("Failed at retrieving CallBack");
        }
        achievementIDs.Add(nameVariant,apiID);

        //NORMAL
        nameVariant="I AM A ROBOT(Normal)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1511892";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[3];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="wave";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=10;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.Equal;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="Large_MedKit_uses";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=0;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.LessEqual;

            target="difficulty";
            achievementGoal.statChecks[2]=new StatCheck();
            achievementGoal.statChecks[2].name=target;
            achievementGoal.statChecks[2].val=1;
            achievementGoal.statChecks[2].total=false;
            achievementGoal.statChecks[2].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //HARD
        nameVariant="I AM A ROBOT(Hard)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1511922";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[3];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="wave";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=10;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.Equal;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="Large_MedKit_uses";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=0;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.LessEqual;

            target="difficulty";
            achievementGoal.statChecks[2]=new StatCheck();
            achievementGoal.statChecks[2].name=target;
            achievementGoal.statChecks[2].val=2;
            achievementGoal.statChecks[2].total=false;
            achievementGoal.statChecks[2].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);
    }

    /// <summary>
    /// Same layout as AddIAmARobot, but the second check is player_damagetaken compared LessEqual
    /// against 0; RegisterDamageTaken adds to that key for every source, zombie or not.
    /// </summary>
    private void AddUnstopable() {
        //EASY
        string target="";
        string nameVariant="UNSTOPPABLE(Easy)";
        string notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        string apiID="1512092";
        Goal achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[3];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        GoalTracker.VoidNoParametresDelegate callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="wave";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=10;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.Equal;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="player_damagetaken";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=0;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.LessEqual;

            target="difficulty";
            achievementGoal.statChecks[2]=new StatCheck();
            achievementGoal.statChecks[2].name=target;
            achievementGoal.statChecks[2].val=0;
            achievementGoal.statChecks[2].total=false;
            achievementGoal.statChecks[2].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //NORMAL
        nameVariant="UNSTOPPABLE(Normal)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1512072";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[3];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="wave";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=10;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.Equal;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="player_damagetaken";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=0;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.LessEqual;

            target="difficulty";
            achievementGoal.statChecks[2]=new StatCheck();
            achievementGoal.statChecks[2].name=target;
            achievementGoal.statChecks[2].val=1;
            achievementGoal.statChecks[2].total=false;
            achievementGoal.statChecks[2].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //HARD
        nameVariant="UNSTOPPABLE(Hard)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1512052";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[3];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            if(callback!=null){
                target="wave";
                achievementGoal.statChecks[0]=new StatCheck();
                achievementGoal.statChecks[0].name=target;
                achievementGoal.statChecks[0].val=10;
                achievementGoal.statChecks[0].total=false;
                achievementGoal.statChecks[0].comparision=StatComparision.Equal;
                statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

                target="player_damagetaken";
                achievementGoal.statChecks[1]=new StatCheck();
                achievementGoal.statChecks[1].name=target;
                achievementGoal.statChecks[1].val=0;
                achievementGoal.statChecks[1].total=false;
                achievementGoal.statChecks[1].comparision=StatComparision.LessEqual;

                target="difficulty";
                achievementGoal.statChecks[2]=new StatCheck();
                achievementGoal.statChecks[2].name=target;
                achievementGoal.statChecks[2].val=2;
                achievementGoal.statChecks[2].total=false;
                achievementGoal.statChecks[2].comparision=StatComparision.Equal;
            }
        }
        achievementIDs.Add(nameVariant,apiID);
    }

    /// <summary>
    /// LarvaKing_kills comes from RegisterShoot's target+"_kills" key for a killed target named
    /// "LarvaKing"; one kill at the matching difficulty is required.
    /// </summary>
    private void AddCabinBossKiller() {
        //EASY
        string target="";
        string nameVariant="CABIN BOSS KILLER(Easy)";
        string notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        string apiID="1511722";
        Goal achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        GoalTracker.VoidNoParametresDelegate callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="LarvaKing_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=1;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=0;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //NORMAL
        nameVariant="CABIN BOSS KILLER(Normal)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1511742";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="LarvaKing_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=1;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=1;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //HARD
        nameVariant="CABIN BOSS KILLER(Hard)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1511762";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[2];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="LarvaKing_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=1;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="difficulty";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=2;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);
    }

    /// <summary>
    /// Adds a third check to the LarvaKing kill: Larva_kills compared LessEqual against 0, with
    /// only LarvaKing_kills wired to the listener.
    /// </summary>
    private void AddPetaChamp() {
        //EASY
        string target="";
        string nameVariant="PETA CHAMP(Easy)";
        string notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        string apiID="1512132";
        Goal achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[3];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        GoalTracker.VoidNoParametresDelegate callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="LarvaKing_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=1;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            // RegisterShoot writes target+"_kills" for any killed target, so a target named
            // "Larva" increases this key.
            target="Larva_kills";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=0;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.LessEqual;

            target="difficulty";
            achievementGoal.statChecks[2]=new StatCheck();
            achievementGoal.statChecks[2].name=target;
            achievementGoal.statChecks[2].val=0;
            achievementGoal.statChecks[2].total=false;
            achievementGoal.statChecks[2].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //NORMAL
        nameVariant="PETA CHAMP(Normal)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1512122";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[3];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="LarvaKing_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=1;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="Larva_kills";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=0;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.LessEqual;

            target="difficulty";
            achievementGoal.statChecks[2]=new StatCheck();
            achievementGoal.statChecks[2].name=target;
            achievementGoal.statChecks[2].val=1;
            achievementGoal.statChecks[2].total=false;
            achievementGoal.statChecks[2].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);

        //HARD
        nameVariant="PETA CHAMP(Hard)";
        notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        apiID="1512102";
        achievementGoal=new Goal();
        achievementGoal.name=nameVariant;
        achievementGoal.statChecks=new StatCheck[3];

        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(achievementGoal.Completed));
        callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            target="LarvaKing_kills";
            achievementGoal.statChecks[0]=new StatCheck();
            achievementGoal.statChecks[0].name=target;
            achievementGoal.statChecks[0].val=1;
            achievementGoal.statChecks[0].total=false;
            achievementGoal.statChecks[0].comparision=StatComparision.MoreEqual;
            statsTracker.AddListener(target,achievementGoal.statChecks[0].total,callback);

            target="Larva_kills";
            achievementGoal.statChecks[1]=new StatCheck();
            achievementGoal.statChecks[1].name=target;
            achievementGoal.statChecks[1].val=0;
            achievementGoal.statChecks[1].total=false;
            achievementGoal.statChecks[1].comparision=StatComparision.LessEqual;

            target="difficulty";
            achievementGoal.statChecks[2]=new StatCheck();
            achievementGoal.statChecks[2].name=target;
            achievementGoal.statChecks[2].val=2;
            achievementGoal.statChecks[2].total=false;
            achievementGoal.statChecks[2].comparision=StatComparision.Equal;
        }
        achievementIDs.Add(nameVariant,apiID);
    }

    /// <summary>
    /// Wildlife Hunter uses a single StatCheck with total=true instead of a Goal, the one
    /// achievement built the way challenges are.
    /// </summary>
    private void AddOthers(){
        //WILD LIFE HUNTER
        string target="";
        string nameVariant="Wildlife Hunter";
        string notificationName=getNotificationName(nameVariant,NotificationType.AchievementCompleted);
        string apiID="1492062";
        // RegisterShoot never writes a key of this form; RegisterAction can increment any key,
        // including this one.
        target="MooseHead_Rifle_shots";
        StatCheck sc=new StatCheck();
        sc.name=target;
        sc.val=1;
        sc.total=true;
        sc.comparision=StatComparision.MoreEqual;
        goalTracker.RegisterGoal(notificationName,new GoalTracker.goalDelegate(sc.Check));
        GoalTracker.VoidNoParametresDelegate callback=goalTracker.GetGoalListener(notificationName);
        if(callback!=null){
            statsTracker.AddListener(target,sc.total,callback);
        }
        achievementIDs.Add(nameVariant,apiID);
    }

	/// <summary>
	/// Looks up the ID by the unprefixed name; an unknown name does nothing, and inside the Unity
	/// editor the report is skipped, so only built players call
	/// OpenFeint_Wrapper.UpdateAchievement.
	/// </summary>
	private void AchievementCompleted(string achievementName){
        string apiID;
        if(achievementIDs.TryGetValue(achievementName,out apiID)){
            if(!Application.isEditor)
                OpenFeint_Wrapper.UpdateAchievement(apiID,100,true);
        }
	}

	private string getAchievementContext(string achievementName){
		return string.Empty;
	}

    /// <summary>
    /// Decodes the prefix that getNotificationName added. "C_U_Rifle 500 zombie kills" becomes
    /// ChallengeUnlocked with the full string kept, while "A_C_NINJA(Easy)" becomes
    /// AchievementCompleted with Message "NINJA(Easy)". A string with none of the four prefixes
    /// returns a Notification whose type is Unknown and whose Message is null.
    /// </summary>
    private Notification getNotification(string message){
        Notification notification=new Notification();
        // All four prefixes are four characters long and none is a prefix of another, so the order
        // of these tests does not change the outcome.
        if(message.StartsWith("C_U_")){
            notification.notificationType=NotificationType.ChallengeUnlocked;
            notification.Message=message;
        }else if(message.StartsWith("C_C_")){
            notification.notificationType=NotificationType.ChallengeCompleted;
            notification.Message=message;
        }else if(message.StartsWith("A_C_")){
            notification.notificationType=NotificationType.AchievementCompleted;
            // Substring(4) drops exactly the four prefix characters.
            notification.Message=message.Substring(4);
        }else if(message.StartsWith("A_U_")){
            notification.notificationType=NotificationType.AchievementUnlocked;
            notification.Message=message.Substring(4);
        }
        // Logged for every decoded name, Unknown ones included.
        Debug.Log(notification.notificationType.ToString()+", message  == "+notification.Message);
        return notification;
    }

    /// <summary>
    /// Inverse of getNotification; Unknown, or any other unlisted value, returns the message
    /// unchanged, so such a goal name later decodes as Unknown unless it already starts with a
    /// prefix.
    /// </summary>
    private string getNotificationName(string message,NotificationType type){        
        switch(type){
            case NotificationType.ChallengeUnlocked:
                return "C_U_"+ message;            
            case NotificationType.ChallengeCompleted: 
                return "C_C_"+ message;            
            case NotificationType.AchievementCompleted:
                return "A_C_"+ message;            
            case NotificationType.AchievementUnlocked: 
                return "A_U_"+ message;
            default:
                return message;
        }
    }

    /// <summary>
    /// Called by GoalTracker when a goal completes. It first detaches the goal's listener, then
    /// decodes the name: completed achievements are pushed straight away, while every other type
    /// goes through the queue and the counter kept by LevelGlobalSettings.
    /// </summary>
    private void NewNotification(string notificationName, bool loaded){
        GoalTracker.VoidNoParametresDelegate completedGoal=goalTracker.GetGoalListener(notificationName);
        if(completedGoal!=null){
            // Detaches that goal's listener so later stat changes stop invoking it.
            statsTracker.RemoveListeners(completedGoal);
        }

        Notification notification=getNotification(notificationName);
        if(notification.notificationType==NotificationType.AchievementCompleted||
           notification.notificationType==NotificationType.AchievementCompleted){
            ShowAchievementNotification(notification);
        }else{
            // Unknown names are not queued, yet LevelGlobalSettings.AddNotification below still
            // runs for them.
            if(notification.notificationType!=NotificationType.Unknown){
				notifications.Add(notification);
			}
            // When the game is paused or a window is already up, the notification stays queued
            // until something calls HandleNextNotification again.
            if(!LevelSpawnController.PauseControllerInstance.Paused&&!LevelGlobalSettings.NotificationWindowVisible()){
                HandleNextNotification();
            }else{
                Debug.Log("Did not handle the next notification cause the game was paused or the window is up");
            }
            // Runs for every notification that takes the queue path, whether or not it was shown
            // just now.
            LevelGlobalSettings.AddNotification();
        }
    }

    /// <summary>
    /// Shows the notification through LevelGlobalSettings.PushNotification rather than the window
    /// HandleNextNotification uses. For any non-achievement type the title and message stay empty.
    /// </summary>
    private void ShowAchievementNotification(Notification notification){
        string notificationTitle=string.Empty;
        string message=string.Empty;
        switch(notification.notificationType){
        case NotificationType.AchievementCompleted:
            notificationTitle="Achievement Earned";
            message=notification.Message;
            // Reported before the push, by the unprefixed name held in Message.
            AchievementCompleted(notification.Message);
            break;
        case NotificationType.AchievementUnlocked:
            notificationTitle="Achievement Unlocked";
            message=notification.Message;
            break;
        }
        LevelGlobalSettings.PushNotification(message,notificationTitle);
    }

    /// <summary>
    /// Shows the oldest queued notification in the notification window and removes it from the
    /// queue; returns false without showing anything when the queue is empty, so callers can call
    /// it repeatedly to drain the queue one window at a time.
    /// </summary>
    public bool HandleNextNotification(){
        if(notifications.Count==0){
            return false;
        }
        // Index 0 is the oldest entry, since NewNotification appends at the end.
        Notification notification=notifications[0];
        notifications.RemoveAt(0);
		string notificationTitle=string.Empty;
		string context=string.Empty;
        switch(notification.notificationType){
		case NotificationType.ChallengeUnlocked:
			notificationTitle="Challenge Unlocked";
            // Challenge text comes from getChallengeContext, keyed by the full prefixed Message.
            context=getChallengeContext(notification.Message,true);
			break;
        case NotificationType.ChallengeCompleted:
            notificationTitle="Challenge Completed";
            context=getChallengeContext(notification.Message,false);
            break;
        case NotificationType.AchievementCompleted:
            notificationTitle="Achievement Earned";
            // Achievement types show the name itself, and a completed one is also reported by ID.
            context=notification.Message;
            AchievementCompleted(notification.Message);
            break;
        case NotificationType.AchievementUnlocked:
            notificationTitle="Achievement Unlocked";
            context=notification.Message;
            break;
        }
        // Unknown never reaches here, since NewNotification does not queue it.
        LevelGlobalSettings.ShowNotificationWindow(context,notificationTitle);
        return true;
    }

    /// <summary>
    /// Starts a new stat session and discards pending notifications; goal registrations are not
    /// touched here.
    /// </summary>
    public void Restart(){
        Debug.Log("CLEAR SESSION");
        statsTracker.NewSession();
        notifications.Clear();
    }

    public void Reset(){
        
    }

    /// <summary>
    /// Does nothing before Initialize; saves stats first, then goal state.
    /// </summary>
    public void Save(){
        if(_initialized){
        Debug.Log("SAVE Total and SESSION");
        statsTracker.Save();
        goalTracker.Save();
        }
    }

    /// <summary>
    /// Called by Initialize right after the flag is set; before that it returns without loading
    /// anything.
    /// </summary>
    public void Load(){
        if(_initialized){
        statsTracker.Load();
        goalTracker.Load();
        }
    }

    public void FireStart(){}
    public void FireEnd(){}

    /// <summary>
    /// Adds 1 to the stat named actionName, whatever it is; this is the generic path for counts
    /// that the other Register methods do not write.
    /// </summary>
    public void RegisterAction(string actionName){
        statsTracker.ModifyStat(actionName,1);
    }

    /// <summary>
    /// Stores the category, not the raw weapon name, so later stat keys and bonus lookups use
    /// "Handgun" when the weapon is "Glock".
    /// </summary>
    public void RegisterWeaponChange(string newWeapon){
        activeWeapon=getWeaponCategory(newWeapon);
        Debug.Log("Active Weapon changed : " + this.activeWeapon);
    }

    /// <summary>
    /// The difficulty checks in the achievement goals expect 0 for Easy, 1 for Normal and 2 for
    /// Hard.
    /// </summary>
    public void RegisterDifficultyChange(int difficulty){
        statsTracker.setStat("difficulty",difficulty);
    }

    /// <summary>
    /// Sets the wave stat to 0 and then adds wave+1, leaving it at wave+1: a call with 9 leaves 10,
    /// the value the I AM A ROBOT and UNSTOPPABLE goals test for.
    /// </summary>
    public void RegisterWaveChange(int wave){
        Debug.Log("Now there is "+goalTracker.GetGoalCount()+" goals left");
        statsTracker.setStat("wave",0);
        statsTracker.ModifyStat("wave",wave+1);
    }

    /// <summary>
    /// Maps raw weapon names to challenge categories; an unlisted name is logged and returned as it
    /// is, so its stats land under keys no challenge watches.
    /// </summary>
    private string getWeaponCategory(string orgWeapon){
        switch(orgWeapon){
            case "Glock":   return "Handgun";
            case "Rifle":   return "Rifle";
            case "Nailgun": return "Nail gun";
            case "Shotgun": return "Shotgun";
            default:
                Debug.Log("Unknown Weapon Category for: " + orgWeapon);
                return orgWeapon;
        }
    }

    /// <summary>
    /// Records one shot: damage above zero goes to the weapon's damage stat, a headshot on a zombie
    /// to its headshot stat, and a kill to the weapon's zombie kills (zombies only), to
    /// target+"_kills" for any target, and to the kill streak. Example: killing "MooseHead" with
    /// the Rifle adds to MooseHead_kills and the streak but not to Rifle_zombie_kills.
    /// </summary>
    public void RegisterShoot(string target, int damage, bool headshoot, bool kill){
        bool isZombie=this.isZombie(target);
        if(damage>0){
            statsTracker.ModifyStat(activeWeapon+"_damage",damage);
        }
        if(headshoot&&isZombie){
            statsTracker.ModifyStat(activeWeapon+"_zombie_headshots",1);
        }
        if(kill){
            if(isZombie){
                statsTracker.ModifyStat(activeWeapon+"_zombie_kills",1);
            }
            statsTracker.ModifyStat(target+"_kills",1);
            // Every kill extends the streak, zombie or not; RegisterDamageTaken resets it.
            statsTracker.ModifyStat("dodgeDMG_zombie_kills",1);
        }
    }

    /// <summary>
    /// Zombie damage feeds the damage-taken challenges; all damage feeds player_damagetaken, which
    /// UNSTOPPABLE tests; and any hit, even with damage 0, ends the kill streak.
    /// </summary>
    public void RegisterDamageTaken(string source, int damage){
        bool sourceIsZombie=isZombie(source);
        if(sourceIsZombie){
            statsTracker.ModifyStat("player_zombie_damagetaken",damage);
        }
        statsTracker.ModifyStat("player_damagetaken",damage);
        statsTracker.setStat("dodgeDMG_zombie_kills",0);
    }

    /// <summary>
    /// The stat key is itemName+"_uses": "MedKit" gives MedKit_uses for the heal challenges and
    /// "Large_MedKit" gives the key I AM A ROBOT checks.
    /// </summary>
    public void RegisterItemUse(string itemName, int amount){
        statsTracker.ModifyStat(itemName+"_uses",amount);
    }

    /// <summary>
    /// Every name counts as a zombie except "MooseHead"; the BurnedZombie case returns the same as
    /// the default. Each call is logged.
    /// </summary>
    private bool isZombie(string name){
        Debug.Log("Is "+name+" a Zombie?");
        switch(name){
        case "BurnedZombie":
            return true;
        case "MooseHead":
            return false;
        default:
            return true;
        }
    }

    private void canCompleteChallenge(){
    }

    /// <summary>
    /// Returns only the extra damage, not the total: it adds 0.01, 0.01, 0.02 and 0.02 for each
    /// completed kill tier of the active weapon, multiplies by orgDamage and truncates. With all
    /// four tiers done and orgDamage 130, 130 × 0.06 = 7.8 becomes 7; with only tier one done,
    /// damage 10 gives 0.1, which becomes 0.
    /// </summary>
    public int GetDamageBonus(int orgDamage){
        int damageBonus=0;
        float bonusModifier=0;
        // Names must match those CreateChallenges registered, e.g. "C_C_Shotgun 500 zombie kills"
        // while the Shotgun is active.
        if(goalTracker.IsCompleted(getNotificationName(activeWeapon+" 500 zombie kills",NotificationType.ChallengeCompleted))){
            bonusModifier+=0.01f;
        }
        if(goalTracker.IsCompleted(getNotificationName(activeWeapon+" 1.000 zombie kills",NotificationType.ChallengeCompleted))){
            bonusModifier+=0.01f;
        }
        if(goalTracker.IsCompleted(getNotificationName(activeWeapon+" 5.000 zombie kills",NotificationType.ChallengeCompleted))){
            bonusModifier+=0.02f;
        }
        if(goalTracker.IsCompleted(getNotificationName(activeWeapon+" 10.000 zombie kills",NotificationType.ChallengeCompleted))){
            bonusModifier+=0.02f;
        }
        // The int cast truncates toward zero, so small base damage often yields no bonus at all.
        return (int)(orgDamage*bonusModifier)+damageBonus;
    }

    /// <summary>
    /// Returns whole points, not a multiplier: 1, 1, 2, 2 and 2 for the five headshot tiers of the
    /// active weapon, so 0 to 8. An empty activeWeapon builds names such as "C_C_ 1000 zombie
    /// headshots" that no goal was registered under.
    /// </summary>
    public int GetCritBonus(){
        int critBonus=0;
        float bonusModifier=1;
        if(goalTracker.IsCompleted(getNotificationName(activeWeapon+" 1000 zombie headshots",NotificationType.ChallengeCompleted))){
            critBonus+=1;
        }
        if(goalTracker.IsCompleted(getNotificationName(activeWeapon+" 2500 zombie headshots",NotificationType.ChallengeCompleted))){
            critBonus+=1;
        }
        if(goalTracker.IsCompleted(getNotificationName(activeWeapon+" 5000 zombie headshots",NotificationType.ChallengeCompleted))){
            critBonus+=2;
        }
        if(goalTracker.IsCompleted(getNotificationName(activeWeapon+" 10000 zombie headshots",NotificationType.ChallengeCompleted))){
            critBonus+=2;
        }
        if(goalTracker.IsCompleted(getNotificationName(activeWeapon+" 20000 zombie headshots",NotificationType.ChallengeCompleted))){
            critBonus+=2;
        }
        return critBonus;
    }

    /// <summary>
    /// Evaluates to 0 on every call.
    /// </summary>
    public float  GetAccuracyBonus(){
        float accuracyBonus=0;
        float bonusModifier=0;
        return 1*bonusModifier+accuracyBonus;
    }

    /// <summary>
    /// Adds 0.05, 0.05, 0.10 and 0.10 for the completed damage-taken tiers, whatever the weapon,
    /// and returns the truncated extra health. With all four done and orgHealth 137, 137 × 0.30 =
    /// 41.1 gives 41.
    /// </summary>
    public int GetHealthBonus(int orgHealth){
        int healthBonus=0;
        float bonusModifier=0;
        // These names carry no weapon, matching the damage-taken challenges registered outside the
        // weapon loop.
        if(goalTracker.IsCompleted(getNotificationName("10.000 damage taken from zombies",NotificationType.ChallengeCompleted))){
            bonusModifier+=0.05f;
        }
        if(goalTracker.IsCompleted(getNotificationName("25.000 damage taken from zombies",NotificationType.ChallengeCompleted))){
            bonusModifier+=0.05f;
        }
        if(goalTracker.IsCompleted(getNotificationName("50.000 damage taken from zombies",NotificationType.ChallengeCompleted))){
            bonusModifier+=0.10f;
        }
        if(goalTracker.IsCompleted(getNotificationName("100.000 damage taken from zombies",NotificationType.ChallengeCompleted))){
            bonusModifier+=0.10f;
        }
        return (int)(orgHealth*bonusModifier)+healthBonus;
    }

    /// <summary>
    /// Adds 0.02, 0.02, 0.04 and 0.04 for the completed MedKit tiers and returns the truncated
    /// extra healing; with all four done, orgHeal 30 gives 30 × 0.12 = 3.6, returned as 3.
    /// </summary>
    public int GetHealBonus(int orgHeal){
        int healBonus=0;
        float bonusModifier=0;
        if(goalTracker.IsCompleted(getNotificationName("50 MedKits used",NotificationType.ChallengeCompleted))){
            bonusModifier+=0.02f;
        }
        if(goalTracker.IsCompleted(getNotificationName("100 MedKits used",NotificationType.ChallengeCompleted))){
            bonusModifier+=0.02f;
        }
        if(goalTracker.IsCompleted(getNotificationName("250 MedKits used",NotificationType.ChallengeCompleted))){
            bonusModifier+=0.04f;
        }
        if(goalTracker.IsCompleted(getNotificationName("500 MedKits used",NotificationType.ChallengeCompleted))){
            bonusModifier+=0.04f;
        }
        return (int)(orgHeal*bonusModifier)+healBonus;
    }
}
