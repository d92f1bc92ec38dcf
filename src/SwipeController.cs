/*
 * Swipeable level-select strip that follows the finger horizontally and snaps to one of
 * numberOfLevelScreens screens on release. Start chooses the first screen, subscribes to touch
 * notifications and fills the raczka table, which must happen before enableRaczka runs. Update
 * eases toward targetPos and snaps when within 2 units. It also keeps the highlighted raczka pair
 * in step with the position. MenuLogic's click buttons are disabled once a drag moves and are
 * re-enabled on release.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;

public class SwipeController : MonoBehaviour {
    
    public Transform maszyna;
    public float speed = 1;
    /// <summary>
    /// Column 0 holds the object shown when a pair is inactive; column 1 holds the one shown when
    /// it is active.
    /// </summary>
    private Transform[,] raczka;
    /// <summary>
    /// One-based screen index.
    /// </summary>
    private int currentSwipeMenu;
    private int enabledRaczkaNumber;
    public float swipeDistance = 852;
    private int savedMenuNumber;
    private InputManager inputMan;
    private float minimumSwipeLength = 5;
    private RectTransform rTran;
    public int numberOfLevelScreens = 4;
    private Vector2 initPos;
    private Vector2 currentPos;
    private Vector2 targetPos;
    private Vector2 originPos;
    private bool touchedScreen;
    private MenuLogic menuLogic;
    private bool isButtonDisabled;

    // Use this for initialization
    void Start() {
        menuLogic = FindObjectOfType<MenuLogic>();
        inputMan = FindObjectOfType<InputManager>();
        rTran = GetComponent<RectTransform>(); 
        initPos = new Vector2(rTran.anchoredPosition.x, rTran.anchoredPosition.y);
        rTran.anchoredPosition = initPos;
        originPos = initPos;
        currentSwipeMenu = 1;

        if (GameManager.SceneManager.returnToMenu)
        {
            // On return to the menu, opens on the screen holding the previous level.
            currentSwipeMenu = GetPanelIndex();
        }

        currentPos = initPos;

        if (inputMan == null)
        {
            Debug.LogError("Nie znaleziono na scenie obiektu InputManager'a!");
        }
        else
        {
            GameManager.NotificationManager.AddListener(NotificationsKeyProvider.TOUCH_SCREEN, TouchScreen);
            GameManager.NotificationManager.AddListener(NotificationsKeyProvider.TOUCH_UP, TouchUp);
        }

        // Screen 3 with swipeDistance 852 targets initPos.x - 1704.
        targetPos.x = initPos.x - (currentSwipeMenu - 1) * swipeDistance;
        loadRaczka();
        enableRaczka(0);
    }

    int GetPanelIndex()
    {
        // Twelve levels per screen: levels below 13 give 1, 13–24 give 2, 25–36 give 3, 37–48 give
        // 4, and higher give 5.
        int nrLv = Convert.ToInt32(Regex.Replace(GameManager.SceneManager.previousSceneName, "\\D", string.Empty));

        if (nrLv < 13)
        {
            return 1;
        }
        else if (nrLv < 25)
        {
            return 2;
        }
        else if (nrLv < 37)
        {
            return 3;
        }
        else if (nrLv < 49)
        {
            return 4;
        }
        else
        {
            return 5;
        }
    }

    // Update is called once per frame
    void Update() {
        Vector2 currentPos = rTran.anchoredPosition;

        if (currentPos != targetPos)
        {
            rTran.anchoredPosition = Vector2.Lerp(currentPos, targetPos, Time.deltaTime * speed);

            // Snapping checks only x.
            if (Mathf.Abs(rTran.anchoredPosition.x - targetPos.x) < 2)
            {
                rTran.anchoredPosition = targetPos;
                this.currentPos = targetPos;
                this.originPos = targetPos;
				enableRaczka(currentSwipeMenu - 1);
            }
        }

        if (touchedScreen)
        {
            updateTouchedPosition();
        }
        // Example with swipeDistance 852 and x = -852: (2470.8 + 852) / 852 = 3.9, which floors to
        // 3. The result is capped at numberOfLevelScreens - 1.
        int enabledRaczkaNumber = Mathf.Abs(Mathf.FloorToInt((2.9f * swipeDistance - currentPos.x) / swipeDistance));

        enabledRaczkaNumber = Mathf.Min(enabledRaczkaNumber, numberOfLevelScreens - 1);

        if (enabledRaczkaNumber != this.enabledRaczkaNumber)
        {
            enableRaczka(enabledRaczkaNumber);
        }
    }

    void TouchScreen(Component inMan)
    {
        originPos = rTran.anchoredPosition;
        touchedScreen = true;
    }

    void TouchUp(Component inMan)
    {
        touchedScreen = false;
        currentPos = rTran.anchoredPosition;
        // A release counts as a swipe only if it moved more than 5 overall and more than 2.5
        // horizontally. Each swipe moves at most one screen, within 1 to numberOfLevelScreens.
        if (Vector2.Distance(GameManager.InputManager.touchDownPosition, GameManager.InputManager.touchUpPosition) > minimumSwipeLength)
        {
            if (GameManager.InputManager.touchDownPosition.x - GameManager.InputManager.touchUpPosition.x > minimumSwipeLength / 2)
            {
                // Swipe left
                if (currentSwipeMenu < numberOfLevelScreens)
                    currentSwipeMenu++;
            }
            if (GameManager.InputManager.touchUpPosition.x - GameManager.InputManager.touchDownPosition.x > minimumSwipeLength / 2)
            {
                // Swipe right
                if (currentSwipeMenu > 1)
                    currentSwipeMenu--;
            }
            GetComponent<RectTransform>().anchoredPosition = currentPos;
            targetPos.x = initPos.x - (currentSwipeMenu - 1) * swipeDistance;
        }
        isButtonDisabled = false;
        menuLogic.EnableClickButtons();
    }

    public void SaveMenu()
    {
    }

    void loadRaczka()
    {
        // Always five pairs, since enableRaczka walks all of them. Every Find must return an
        // object, or the SetActive calls throw.
        raczka = new Transform[5, 2];

        raczka[0, 0] = maszyna.Find("raczka1");
        raczka[0, 1] = maszyna.Find("raczkaA1");
        raczka[1, 0] = maszyna.Find("raczka2");
        raczka[1, 1] = maszyna.Find("raczkaA2");
        raczka[2, 0] = maszyna.Find("raczka3");
        raczka[2, 1] = maszyna.Find("raczkaA3");
        raczka[3, 0] = maszyna.Find("raczka4");
        raczka[3, 1] = maszyna.Find("raczkaA4");
        raczka[4, 0] = maszyna.Find("raczka5");
        raczka[4, 1] = maszyna.Find("raczkaA5");
    }

    void enableRaczka(int NumerRaczki)
    {
        for (int i = 0; i < 5; i++)
        {
            raczka[i, 0].gameObject.SetActive(true);
            raczka[i, 1].gameObject.SetActive(false);
        }
        // Exactly one pair shows its active object at a time.
        raczka[NumerRaczki, 0].gameObject.SetActive(false);
        raczka[NumerRaczki, 1].gameObject.SetActive(true);


        enabledRaczkaNumber = NumerRaczki;
    }

    void updateTouchedPosition()
    {
        // A drag x of exactly 0 is treated as no drag data, and the position stays unchanged.
        if (GameManager.InputManager.touchDragPosition.x == 0)
        {
            return;
        }
		float distance = GameManager.InputManager.touchDownPosition.x - GameManager.InputManager.touchDragPosition.x;

        // The flag disables the buttons only once per touch, as soon as the drag exceeds 0.05.
        if (!isButtonDisabled && Mathf.Abs(distance) > 0.05)
        {
            isButtonDisabled = true;
            menuLogic.DisableClickButtons();
        }
        Vector2 newTarget = originPos;
		// Drag is scaled by swipeDistance / 40; a 4-unit drag with 852 moves the strip 85.2.
		newTarget.x -= distance * swipeDistance / 40;
        rTran.anchoredPosition = newTarget;
    }
}
