/// <summary>
/// The new-player guide's step, numbered by step; None once the guide is over.
/// </summary>
public enum eGuideStep
{
    None = 0,
    StepThird = 3,
    StepFourth = 4,
}
