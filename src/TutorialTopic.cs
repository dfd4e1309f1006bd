/// <summary>
/// Saved as its integer value (see BS.TutorialObject), so members keep their order.
/// </summary>
public enum TutorialTopic {
    Unlock_1_Ball,
    Unlock_2_Ball,
    Unlock_3_Ball,
    Unlock_4_Ball,
    Unlock_5_Ball,
    Unlock_6_Ball,
}
