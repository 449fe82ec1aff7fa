/*
 * Copies the bag's crafted item and ingredient counts into six UI text labels every frame, each
 * shown as x followed by the number. Start finds the labels by name among this object's
 * descendants. bag must be assigned from outside, since nothing here sets it.
 */
using UnityEngine;
using UnityEngine.UI;
using Framework.Extensions;

public class ItemsDisplay : MonoBehaviour 
{

	public AlchemistBag bag;

	private Text resourcesText;
	private Text medicineText;
	private Text shadowText;
	private Text destroyText;
	private Text banishText;

	private Text herbText;
	private Text featherText;
	private Text gemText;
	
	private void Start ()
	{
		medicineText = transform.RecursivelyFindChild("MedicineCount").GetComponent<Text>();
		shadowText = transform.RecursivelyFindChild("ShadowCount").GetComponent<Text>();
		destroyText = transform.RecursivelyFindChild("DestroyCount").GetComponent<Text>();
		herbText = transform.RecursivelyFindChild("HerbText").GetComponent<Text>();
		featherText = transform.RecursivelyFindChild("FeatherText").GetComponent<Text>();
		gemText = transform.RecursivelyFindChild("GemText").GetComponent<Text>();
	}
	

	private void Update ()
	{
		medicineText.text = "x" + bag.medicineCount;
		shadowText.text = "x" + bag.invisibilityCount;
		destroyText.text = "x" + bag.destroyCount;
		// The feather and gem labels show the invisibility drop and destroy dust counts.
		herbText.text = "x" + bag.medHerbsCount;
		featherText.text = "x" + bag.invDropCount;
		gemText.text = "x" + bag.destroyDustCount;
	}
}
