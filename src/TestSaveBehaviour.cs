using UnityEngine;
using Framework.GuardianSaveSystem;

public class TestSaveBehaviour : MonoBehaviour, Savable
{
    public int value = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Counts frames since the component started. Save and Load use the same "Value" key.
        value++;
	}

    public ObjectDataMap Save(ObjectDataMap data)
    {
        data.Add("Value", value);

        return data;
    }

    public void Load(ObjectDataMap data)
    {
         value = data.Get<int>("Value");
    }
}
