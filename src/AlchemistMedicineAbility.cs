/*
 * Spends one bowl of medicine from the bag to heal this entity by 50, and does nothing when the
 * bag holds none. The bag must sit on the same object, since InnerAwake fetches it there.
 */
using UnityEngine;
using Framework.Entities;

public class AlchemistMedicineAbility : CoreBehaviour
{
    private Health health;

    private AlchemistBag bag;

    public void UseMedicine()
    {
        if (bag.medicineCount > 0)
        {
            bag.medicineCount--;
            Interact(new Health.HealAction(50));
        }
    }

    protected override void InnerAwake()
    {
        bag = GetComponent<AlchemistBag>();
    }

    protected override void InnerUpdate()
    {
    }
}
