/*
 * Spends one invisibility charge from AlchemistBag to start a timed shadow state. The state adds a
 * 0.1 stealth scale modifier to ActorClassifier, fades the sprite to 10% alpha and enables color
 * correction on the assigned camera. InnerUpdate advances the 5-unit timer only while the state is
 * active. When the timer completes, it reverses all three changes and resets the timer.
 * StartShadow has to be called from elsewhere, and it does nothing while the state is already
 * active.
 */
using UnityEngine;
using Framework.Entities;
using Framework.Extensions;
using Framework.StatSystem;
using Framework.Utility;
using UnityStandardAssets.ImageEffects;

public class AlchemistShadowAbility : CoreBehaviour
{
    public UnityTimer shadowTime = new UnityTimer(5, false);
    ScaleModifier stealthModifier = new ScaleModifier(0.1f);
    bool shadowActive;

    public GameObject camera;

    public AudioClip startClip;
    
    GameObject visual;
    ActorClassifier actorClassifier;
    AlchemistBag bag;
    MeshRenderer renderer;

    public void StartShadow()
    {
        // The active check keeps the same modifier from being added twice and a second charge from
        // being spent.
        if (!shadowActive && bag.invisibilityCount >= 1)
        {
            bag.invisibilityCount--;
            shadowActive = true;
            actorClassifier.stealth.AddModifier(stealthModifier);

            Color temp = visual.GetComponent<SpriteRenderer>().color;
            visual.GetComponent<SpriteRenderer>().color = new Color(temp.r, temp.g, temp.b, 0.1f);


            camera.GetComponent<ColorCorrectionCurves>().enabled = true;


        }
    }

    protected override void InnerAwake()
    {
        visual = transform.RecursivelyFindChild("Visual").gameObject;
        bag = GetComponent<AlchemistBag>();
        actorClassifier = GetComponent<ActorClassifier>();
        renderer = GetComponent<MeshRenderer>();
    }

    protected override void InnerUpdate()
    {
        if (shadowActive)
            shadowTime.Advance();

        // Undoes StartShadow's changes; resetting here lets the next charge run the full timer
        // length again.
        if (shadowTime.IsComplete())
        {
            actorClassifier.stealth.RemoveModifier(stealthModifier);
            shadowTime.Reset();

            Color temp = visual.GetComponent<SpriteRenderer>().color;
            visual.GetComponent<SpriteRenderer>().color = new Color(temp.r, temp.g, temp.b, 1f);

            camera.GetComponent<ColorCorrectionCurves>().enabled = false;

            shadowActive = false;
        }
    }
}
