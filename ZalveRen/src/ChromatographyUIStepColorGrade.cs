/*
 * Highlights one instruction step by playing StepColorGradeAnim on that step's text. The Arabic or
 * English copy is picked from ExperimentLanguageManager.CurrentLanguage at call time. Each of the
 * four public methods has this shape, one per step: cotton, first sand, hexane and silica gel mix,
 * second sand.
 */
using UnityEngine;

public class ChromatographyUIStepColorGrade : MonoBehaviour
{

    public ExperimentLanguageManager LanguageManager;


    /// <summary>
    /// Each Arabic field pairs with the English field of the same step. Both need an Animation
    /// holding a clip named StepColorGradeAnim.
    /// </summary>
    [Header("Arabic Step Text")]
    public Animation Arabic_PlaceCottonStep;
    public Animation Arabic_PlaceSandFirstStep;
    public Animation Arabic_PlaceMixHexaneSilicaGelStep;
    public Animation Arabic_PlaceSandSecondStep;

    [Header("English Step Text")]
    public Animation English_PlaceCottonStep;
    public Animation English_PlaceSandFirstStep;
    public Animation English_PlaceMixHexaneSilicaGelStep;
    public Animation English_PlaceSandSecondStep;

    public void ChangeColorStepCotton()
    {
        // If the current language is neither Arabic nor English, nothing plays.
        if (LanguageManager.CurrentLanguage == LanguageType.Arabic)
            Arabic_PlaceCottonStep.Play("StepColorGradeAnim");
        else if (LanguageManager.CurrentLanguage == LanguageType.English)
            English_PlaceCottonStep.Play("StepColorGradeAnim");
    }

    public void ChangeColorStepSandFirst()
    {
        if (LanguageManager.CurrentLanguage == LanguageType.Arabic)
            Arabic_PlaceSandFirstStep.Play("StepColorGradeAnim");
        else if (LanguageManager.CurrentLanguage == LanguageType.English)
            English_PlaceSandFirstStep.Play("StepColorGradeAnim");
    }

    public void ChangeColorStepMixGel()
    {
        if (LanguageManager.CurrentLanguage == LanguageType.Arabic)
            Arabic_PlaceMixHexaneSilicaGelStep.Play("StepColorGradeAnim");
        else if (LanguageManager.CurrentLanguage == LanguageType.English)
            English_PlaceMixHexaneSilicaGelStep.Play("StepColorGradeAnim");
    }

    public void ChangeColorSandSecond()
    {
        if (LanguageManager.CurrentLanguage == LanguageType.Arabic)
            Arabic_PlaceSandSecondStep.Play("StepColorGradeAnim");
        else if (LanguageManager.CurrentLanguage == LanguageType.English)
            English_PlaceSandSecondStep.Play("StepColorGradeAnim");
    }
}
