/*
 * Draws a debug panel of IMGUI buttons that act on display objects directly: start, popup and
 * Hazure toggle three objects, the three atari buttons set one texture on two objects, four
 * buttons each spawn one particle prefab at a fixed point, and Hanabi toggles a timed spawn of a
 * random set of four hanabi prefabs. The is-flags record which objects are shown; updateStart and
 * updatePopup also close the others, while updateHazure touches only its own. All the work runs
 * inside OnGUI, as Start and Update are empty.
 */
using UnityEngine;

public class test : MonoBehaviour {
    /// <summary>
    /// True while mAtariObject is active; each toggle sets the flag and the active state together.
    /// </summary>
    private bool isStart;
    /// <summary>
    /// True while mPopupObject sits 2.5 units above its resting place; every clear of this flag
    /// must also move it back down, or the offsets add up.
    /// </summary>
    private bool isPopup;
    /// <summary>
    /// Switches the timed hanabi spawning in OnGUI on or off and does nothing else by itself.
    /// </summary>
    private bool isHanabi;
    /// <summary>
    /// True while mHazureObject is active and raised 2.5 units; each clear also deactivates it and
    /// lowers it.
    /// </summary>
    private bool isHazure;

    public GameObject mAtariObject;
    /// <summary>
    /// mAtariDefaultObject and mPopupAtariDefaultObject always get the same texture from the atari
    /// buttons.
    /// </summary>
    public GameObject mAtariDefaultObject;
    public GameObject mHazureObject;
    public GameObject mPopupObject;
    public GameObject mPopupAtariDefaultObject;

    /// <summary>
    /// Spawned one per click by the Chance Ball, Lucky Chance, Coin Bonus and Limit Change buttons,
    /// in that order.
    /// </summary>
    public GameObject mParticle1;
    public GameObject mParticle2;
    public GameObject mParticle3;
    public GameObject mParticle4;

    /// <summary>
    /// Ten sets of four prefabs; hanabi(index) spawns set index+1, its _1 to _4 members side by
    /// side.
    /// </summary>
    public GameObject mHanabi1_1;
    public GameObject mHanabi1_2;
    public GameObject mHanabi1_3;
    public GameObject mHanabi1_4;
    public GameObject mHanabi2_1;
    public GameObject mHanabi2_2;
    public GameObject mHanabi2_3;
    public GameObject mHanabi2_4;
    public GameObject mHanabi3_1;
    public GameObject mHanabi3_2;
    public GameObject mHanabi3_3;
    public GameObject mHanabi3_4;
    public GameObject mHanabi4_1;
    public GameObject mHanabi4_2;
    public GameObject mHanabi4_3;
    public GameObject mHanabi4_4;
    public GameObject mHanabi5_1;
    public GameObject mHanabi5_2;
    public GameObject mHanabi5_3;
    public GameObject mHanabi5_4;
    public GameObject mHanabi6_1;
    public GameObject mHanabi6_2;
    public GameObject mHanabi6_3;
    public GameObject mHanabi6_4;
    public GameObject mHanabi7_1;
    public GameObject mHanabi7_2;
    public GameObject mHanabi7_3;
    public GameObject mHanabi7_4;
    public GameObject mHanabi8_1;
    public GameObject mHanabi8_2;
    public GameObject mHanabi8_3;
    public GameObject mHanabi8_4;
    public GameObject mHanabi9_1;
    public GameObject mHanabi9_2;
    public GameObject mHanabi9_3;
    public GameObject mHanabi9_4;
    public GameObject mHanabi10_1;
    public GameObject mHanabi10_2;
    public GameObject mHanabi10_3;
    public GameObject mHanabi10_4;

    public Texture mNormalAtariTexture;
    public Texture mBiglAtariTexture;
    public Texture mSuperBigAtariTexture;

    /// <summary>
    /// Starting at 5 makes the first hanabi fire after one repaint adds time, not after 5 seconds;
    /// the timer also keeps running while Hanabi is off, so turning it on later fires at once.
    /// </summary>
    private float m_resetTimer = 5;

    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// Toggles mAtariObject, then closes the popup and Hazure if shown, in both directions.
    /// Example: with the popup raised, a start click activates mAtariObject, lowers the popup by
    /// 2.5 and clears isPopup.
    /// </summary>
    private void updateStart()
    {
        if (isStart) {
            isStart = false;
            // Only the active state changes here, as in updatePopup.
            mAtariObject.SetActive (isStart);
        } else {
            isStart = true;
            mAtariObject.SetActive (isStart);
        }

        if (isPopup) {
            isPopup = false;
            // Lowering by the same 2.5 the popup toggle raised it returns it to its resting place.
            mPopupObject.transform.Translate(0,-2.5f,0);
        }

        if (isHazure) {
            isHazure = false;
            mHazureObject.SetActive (isHazure);
            // Undoes the +2.5 raise from updateHazure, as for the popup.
            mHazureObject.transform.Translate (0, -2.5f, 0);
        }
    }

    /// <summary>
    /// Toggles the miss object; showing activates it and raises it 2.5, hiding deactivates it and
    /// shifts it back down 2.5.
    /// </summary>
    private void updateHazure()
    {
        if (isHazure) {
            isHazure = false;
            mHazureObject.SetActive (isHazure);
            mHazureObject.transform.Translate (0, -2.5f, 0);
        } else {
            isHazure = true;
            mHazureObject.SetActive (isHazure);
            mHazureObject.transform.Translate (0, 2.5f, 0);
        }
    }

    /// <summary>
    /// Moves the popup up or down 2.5 on its local y axis, then deactivates the atari object and
    /// Hazure if shown, even when the popup is being hidden.
    /// </summary>
    private void updatePopup()
    {
        if (isPopup) {
            isPopup = false;
            mPopupObject.transform.Translate(0,-2.5f,0);
        } else {
            isPopup = true;
            mPopupObject.transform.Translate(0,2.5f,0);
        }

        if (isStart) {
            isStart = false;
            mAtariObject.SetActive (isStart);
        }

        if (isHazure) {
            isHazure = false;
            mHazureObject.SetActive (isHazure);
            mHazureObject.transform.Translate (0, -2.5f, 0);
        }
    }

    /// <summary>
    /// OnGUI can run several times per frame, so Time.deltaTime is added only on the repaint event,
    /// once per frame, and a firework fires every 5 seconds.
    /// </summary>
    public void OnGUI(){
        // GUI.Button returns true only on the click event, so each handler runs once per click
        // although OnGUI runs several times per frame.
        if (GUI.Button(screenRect(0.2f,0,0.2f,0.1f), "start")) {
            updateStart ();
        }

        if (GUI.Button(screenRect(0.4f,0,0.2f,0.1f), "popup")) {
            updatePopup ();
        }

        if (GUI.Button(screenRect(0.6f,0,0.2f,0.1f), "atari")) {
            // Setting both objects keeps the plain and popup views showing the same texture.
            mAtariDefaultObject.GetComponent<Renderer>().material.mainTexture = mNormalAtariTexture;
            mPopupAtariDefaultObject.GetComponent<Renderer>().material.mainTexture = mNormalAtariTexture;
        }

        if (GUI.Button(screenRect(0.6f,0.1f,0.2f,0.1f), "big atari")) {
            mAtariDefaultObject.GetComponent<Renderer>().material.mainTexture = mBiglAtariTexture;
            mPopupAtariDefaultObject.GetComponent<Renderer>().material.mainTexture = mBiglAtariTexture;
        }

        if (GUI.Button(screenRect(0.6f,0.2f,0.2f,0.1f), "super big atari")) {
            mAtariDefaultObject.GetComponent<Renderer>().material.mainTexture = mSuperBigAtariTexture;
            mPopupAtariDefaultObject.GetComponent<Renderer>().material.mainTexture = mSuperBigAtariTexture;
        }

        if (GUI.Button(screenRect(0.6f,0.3f,0.2f,0.1f), "Hazure")) {
            updateHazure ();
        }

        if (GUI.Button(screenRect(0.8f,0,0.2f,0.1f), "Chance Ball")) {
            // Each click spawns a new instance at the same fixed point with no rotation, so
            // repeated clicks add more instances.
            Instantiate(mParticle1, new Vector3(0.004926711f, 0.3962593f, -1.029973f), Quaternion.identity);
        }

        if (GUI.Button(screenRect(0.8f,0.1f,0.2f,0.1f), "Lucky Chance")) {
            Instantiate(mParticle2, new Vector3(0.004926711f, 0.3962593f, -1.029973f), Quaternion.identity);
        }

        if (GUI.Button(screenRect(0.8f,0.2f,0.2f,0.1f), "Coin Bonus")) {
            Instantiate(mParticle3, new Vector3(0.004926711f, 0.3962593f, -1.029973f), Quaternion.identity);
        }

        if (GUI.Button(screenRect(0.8f,0.3f,0.2f,0.1f), "Limit Change")) {
            Instantiate(mParticle4, new Vector3(0.004926711f, 0.3962593f, -1.029973f), Quaternion.identity);
        }

        // Only flips isHanabi; the timed block below does the spawning.
        if (GUI.Button(screenRect(0.8f,0.4f,0.2f,0.1f), "Hanabi")) {
            if (isHanabi) {
                isHanabi = false;
            } else {
                isHanabi = true;
            }
        }

        if (Event.current.type == EventType.Repaint) {
            m_resetTimer += Time.deltaTime;
        }
        // The reset to 0 allows at most one hanabi per 5 seconds of repaint time. Example: a timer
        // at 4.98 plus a 0.03 s repaint gives 5.01, which fires and restarts the count.
        if(isHanabi && m_resetTimer > 5){
            m_resetTimer = 0;
            // The integer overload of Random.Range excludes the upper bound, so this gives 0 to 9,
            // one per case in hanabi.
            hanabi(Random.Range(0,10));
        }
    }

    /// <summary>
    /// Turns screen fractions into pixels; on a 1920 by 1080 screen, (0.6, 0.1, 0.2, 0.1) gives x
    /// 1152, y 108, w 384, h 108, so the button layout keeps its proportions at any resolution.
    /// </summary>
    public static Rect screenRect( float tx , float ty , float tw , float th ) {
        float x = tx * Screen.width;
        float y = ty * Screen.height;
        float w = tw * Screen.width;
        float h = th * Screen.height;
        return new Rect( x , y , w , h );
    }

    /// <summary>
    /// Spawns set index+1 as four instances in a row at x about -2, 0, 2 and 4, all at the same y
    /// and z; an index outside 0 to 9 matches no case and spawns nothing.
    /// </summary>
    private void hanabi(int index){
        switch (index) {
        case 0:
            Instantiate (mHanabi1_1, new Vector3 (-2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi1_2, new Vector3 (0.004926711f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi1_3, new Vector3 (2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi1_4, new Vector3 (4.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            break;
        case 1:
            Instantiate (mHanabi2_1, new Vector3 (-2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi2_2, new Vector3 (0.004926711f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi2_3, new Vector3 (2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi2_4, new Vector3 (4.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            break;
        case 2:
            Instantiate (mHanabi3_1, new Vector3 (-2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi3_2, new Vector3 (0.004926711f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi3_3, new Vector3 (2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi3_4, new Vector3 (4.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            break;
        case 3:
            Instantiate (mHanabi4_1, new Vector3 (-2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi4_2, new Vector3 (0.004926711f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi4_3, new Vector3 (2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi4_4, new Vector3 (4.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            break;
        case 4:
            Instantiate (mHanabi5_1, new Vector3 (-2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi5_2, new Vector3 (0.004926711f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi5_3, new Vector3 (2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi5_4, new Vector3 (4.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            break;
        case 5:
            Instantiate (mHanabi6_1, new Vector3 (-2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi6_2, new Vector3 (0.004926711f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi6_3, new Vector3 (2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi6_4, new Vector3 (4.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            break;
        case 6:
            Instantiate (mHanabi7_1, new Vector3 (-2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi7_2, new Vector3 (0.004926711f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi7_3, new Vector3 (2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi7_4, new Vector3 (4.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            break;
        case 7:
            Instantiate (mHanabi8_1, new Vector3 (-2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi8_2, new Vector3 (0.004926711f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi8_3, new Vector3 (2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi8_4, new Vector3 (4.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            break;
        case 8:
            Instantiate (mHanabi9_1, new Vector3 (-2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi9_2, new Vector3 (0.004926711f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi9_3, new Vector3 (2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi9_4, new Vector3 (4.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            break;
        case 9:
            Instantiate (mHanabi10_1, new Vector3 (-2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi10_2, new Vector3 (0.004926711f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi10_3, new Vector3 (2.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            Instantiate (mHanabi10_4, new Vector3 (4.0049267f, -2.3962593f, 5.029973f), Quaternion.identity);
            break;
        }
    }
}
