/*
 * Shows one dialog line from the DON/DIALOGS/dialog nodes of the Dialogs XML resource for three
 * seconds, then hides it. The panel rests at local y -100, out of view, and ChangeDialog moves it
 * to the local origin. Update counts the timer down with GameController.deltaTime and parks the
 * panel again when it runs out. Requests are dropped while TutorialHandler.startTutorial is set.
 */
using UnityEngine;
using System.Xml;

public class DialogHandler : MonoBehaviour
{

    public TextMesh dialogText;
    public Transform dialogBoxBG;

    Transform myTransform;

    public GameObject currentActor;
    public Texture2D[] actor_texture;

    private float triggerTime;
    private float deltaT;

    float elapsedTime = 0;

    Vector3 position;
    Vector3 topPosition;
    Vector3 bottomPosition;
    XmlNodeList m_list;
    int m_index = 0;
    float totalTime;
    bool startChat = false;

    void Start()
    {
        myTransform = transform;

        TextAsset txtAsset = Resources.Load("XML/Dialogs") as TextAsset;
        if (txtAsset != null)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(txtAsset.text);
            m_list = doc.SelectNodes("DON/DIALOGS/dialog");
        }


        myTransform.localPosition = new Vector3(0, -100, 0);
        startChat = false;
    }



    public void ChangeDialog(int m_index)
    {
        if (TutorialHandler.startTutorial)
            return;

        this.m_index = m_index;

        transform.localPosition = new Vector3(0, 0, 0);

        string s = m_list[m_index].Attributes.GetNamedItem("dialogtext").Value;
        // Each "$" in the attribute marks a line break, so "Go$now" shows as two lines.
        s = s.Replace("$", "\n");
        dialogText.text = s;
        totalTime = triggerTime = 3f;

        topPosition = myTransform.localPosition;
        topPosition.y += 0.05f;

        bottomPosition = myTransform.localPosition;

        startChat = true;
    }


    void Update()
    {
        if (startChat == false)
            return;

        if (triggerTime > 0)
        {
            triggerTime -= GameController.deltaTime;
        }
        else
        {
            startChat = false;
            myTransform.localPosition = new Vector3(0, -100, 0);
        }
    }
}
