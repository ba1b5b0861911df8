/*
 * Shows tutorial steps from the DON/TUTORIALS/dialog nodes of the Dialogs XML resource, with an
 * actor picture, the step text and, for steps 0 and 1, a tilt or swipe animation. ChangeTutorial
 * fills and raises the panel and sets the static startTutorial, which also makes DialogHandler
 * drop dialog requests. Update then waits for a tap or a timeout. DisableTutorial hides
 * everything, and the caller sets the player state to PLAY. When hidden, the panel rests at local
 * y -100.
 */
using UnityEngine;
using System.Xml;

public class TutorialHandler : MonoBehaviour
{
    public TextMesh defaultText;
    public TextMesh dialogText;
    public Transform dialogBoxBG;

    Transform myTransform;

    public GameObject currentActor;
    public GameObject tiltTutor;
    public GameObject swipeTutor;
    public Texture2D[] actor_texture;

    /// <summary>
    /// Shared flag, true from ChangeTutorial until DisableTutorial.
    /// </summary>
    public static bool startTutorial;

    float elapsedTime = 0;

    Vector3 position;
    Vector3 topPosition;
    Vector3 bottomPosition;

    XmlNodeList m_list;
    int m_index = 0;
    float totalTime;
    bool isTap;

    AnimationState animationState;

    void Start()
    {
        myTransform = transform;

        TextAsset txtAsset = Resources.Load("XML/Dialogs") as TextAsset;
        if (txtAsset != null)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(txtAsset.text);
            m_list = doc.SelectNodes("DON/TUTORIALS/dialog");
        }

        print("list count " + m_list.Count);
        startTutorial = false;
        transform.localPosition = new Vector3(0, -100, 0);
        defaultText.text = string.Empty;

        tiltTutor.SetActiveRecursively(false);
        swipeTutor.SetActiveRecursively(false);
    }


    public void ChangeTutorial(int m_index, bool isTap = false)
    {
        this.m_index = m_index;
        this.isTap = isTap;
        // The Actor attribute is 1-based, so Actor "2" selects actor_texture[1].
        int actorIndex = int.Parse(m_list[m_index].Attributes.GetNamedItem("Actor").Value);
        currentActor.renderer.material.mainTexture = actor_texture[actorIndex - 1];

        string s = m_list[m_index].Attributes.GetNamedItem("dialogtext").Value;
        s = s.Replace("$", "\n");
        dialogText.text = s;

        topPosition = myTransform.localPosition;
        topPosition.y += 0.05f;

        bottomPosition = myTransform.localPosition;

        elapsedTime = 0;
        startTutorial = true;

        // play anim
        if (m_index == 0)
        {
            tiltTutor.SetActiveRecursively(true);
            tiltTutor.animation.Play();
        }
        if (m_index == 1)
        {
            swipeTutor.SetActiveRecursively(true);
            swipeTutor.animation.Play();
        }


        // move TEXT
        transform.localPosition = new Vector3(0, 0, 0);
    }

    void Update()
    {
        if (startTutorial == false)
            return;

        // Uses Unity's Time.deltaTime, not GameController.deltaTime as the dialog timer does.
        elapsedTime += Time.deltaTime;
        // With isTap false the player must dismiss the step: after 1 second the prompt appears and
        // a touch closes it. With isTap true the step closes by itself after 3 seconds.
        if (!isTap)
        {
            if (elapsedTime > 1f)
            {
                defaultText.text = "Tap to continue";
            }

            if (elapsedTime > 1f)
            {
                if (new Rect(0, 0, Screen.width, Screen.height).Contains(Input.mousePosition))
                {
                    // On a device any touch dismisses; in the editor there is no touch check, so
                    // the step closes on the first frame after 1 second while the mouse is inside
                    // the screen rect.
                    if (Application.isEditor == false)
                    {
                        if (Input.touchCount > 0)
                        {
                            DisableTutorial();
                            GameController.m_playerRef.gameSate = GameState.PLAY;

                        }
                    }
                    else
                    {
                        DisableTutorial();
                        GameController.m_playerRef.gameSate = GameState.PLAY;

                    }
                }
            }
        }
        else
        {
            if (elapsedTime > 3f)
            {
                DisableTutorial();
                GameController.m_playerRef.gameSate = GameState.PLAY;
            }
        }
    }

    void DisableTutorial()
    {
        defaultText.text = string.Empty;
        startTutorial = false;
        elapsedTime = 0;

        // Only the animation object started for this step index is turned off.
        if (m_index == 0)
        {
            tiltTutor.SetActiveRecursively(false);
        }
        if (m_index == 1)
        {
            swipeTutor.SetActiveRecursively(false);
        }
        transform.localPosition = new Vector3(0, -100, 0);
    }
}
