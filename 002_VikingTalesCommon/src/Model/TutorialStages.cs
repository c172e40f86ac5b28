namespace VikingTales.Common.Model
{
    /// <summary>
    /// Stages of MapModel.Tutorial, numbered from 1; 0 means no tutorial.
    /// </summary>
    enum TutorialStages
    {
        T1_1 = 1, T1_2, T1_3, T1_4, T1_5, T1_6, T1_7,
        T2_1, T2_2, T2_3, T2_4, T2_5,
        T3_1, T3_2, T3_3, T3_4, T3_5,
        T4_1,
        T5_1, T5_2, T5_3, T5_4, T5_6, T5_7, T5_8, T5_9, T5_10
    }

    /// <summary>
    /// The tutorial stages the map interface reacts to, by what each one teaches.
    /// </summary>
    enum TutorialStage
    {
        Off = 0,
        AbilityAmmo1_Show = TutorialStages.T2_1,
        AbilityAmmo2_Description = TutorialStages.T2_2,
        Leap_Show = TutorialStages.T2_4,
        Leap_Description = TutorialStages.T2_5,
        ColorSkin_Show = TutorialStages.T3_1,
        ShieldPush_Show = TutorialStages.T3_3,
        ShieldPush_Description = TutorialStages.T3_4,
        Inventory_Show = TutorialStages.T5_2,
        Inventory_UseItem = TutorialStages.T5_3
    }
}
