using UnityEngine;

public class WriteJson : MonoBehaviour
{
    /// <summary>
    /// Points at JsonPerson.json in the Resources folder under Application.dataPath.
    /// </summary>
    string filePath = Application.dataPath + "/Resources/JsonPerson.json";

    // Start is called before the first frame update
    void Start()
    {
    }

}
