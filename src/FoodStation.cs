/*
 * Runs a food machine with two buttons. Each button makes its own food prefab at its own spawn
 * point, cycling through numbered slots up to foodMaxNum. StationWarmingUp starts things in
 * stages: after 2 s the exit screens open and the exit colliders turn on, and after 3 s the
 * buttons become clickable and every "Food"-tagged object gets a Rigidbody2D. StationFinish closes
 * the buttons and exits at once and removes those bodies 4 s later. Holding a button spawns food
 * on a repeat, while a click spawns once.
 */
using UnityEngine;

/// <summary>
/// 按鈕控制food製造機的point
/// </summary>
public class FoodStation : MonoBehaviour
{
    /// <summary>
    /// food製造機類型
    /// </summary>
    public enum StationType
    {
        /// <summary>
        /// FruitStation and CandyStation both use the sliding _candyExit screens; only MealStation
        /// uses the rotating _mealExit ones.
        /// </summary>
        FruitStation,
        MealStation,
        CandyStation,
    }

    /// <summary>
    /// 拉環類型
    /// </summary>
    private DragPullRing _dragPullRing;

    /// <summary>
    /// 左按鈕
    /// </summary>
    public GameObject leftButton;

    /// <summary>
    /// 右按鈕
    /// </summary>
    public GameObject rightButton;

    /// <summary>
    /// 左按鈕聲音
    /// </summary>
    public string leftButtonAudio;

    /// <summary>
    /// 右按鈕聲音
    /// </summary>
    public string rightButtonAudio;

    /// <summary>
    /// Animator component to determine the on/off of the animation for button
    /// </summary>
    private Animator leftButtonAnim, rightButtonAnim;

    /// <summary>
    /// food station的種類
    /// </summary>
    public StationType _stationType = StationType.MealStation;

    /// <summary>
    /// Prefab cloned for the left button; Food_2 is cloned for the right button.
    /// </summary>
    public GameObject Food_1;

    public GameObject Food_2;

    /// <summary>
    /// 左方食物產生位置
    /// </summary>
    public Transform foodSpawn_1;

    /// <summary>
    /// 右方食物產生位置
    /// </summary>
    public Transform foodSpawn_2;

    /// <summary>
    /// Slot number of the last food spawned on that side, running from 1 to foodMaxNum and
    /// wrapping; ButtonCanClick reseeds it from the child count of the side's parent.
    /// </summary>
    private int foodNum_1 = 0;

    private int foodNum_2 = 0;

    /// <summary>
    /// 食物數量限制
    /// </summary>
    public int foodMaxNum = 5;
    
    /// <summary>
    /// 食物產生間隔
    /// </summary>
    public float foodGapTime = 1f;
    
    /// <summary>
    /// 食物是從左邊的時間間隔
    /// </summary>
    private float leftFoodTime;

    /// <summary>
    /// 食物是從右邊的時間間隔
    /// </summary>
    private float rightFoodTime;
    
    /// <summary>
    /// food station left point
    /// </summary>
    public Transform foodTransform_1;

    /// <summary>
    /// food station right point
    /// </summary>
    public Transform foodTransform_2;
    
    /// <summary>
    /// store all the food in array
    /// </summary>
    private GameObject[] allFood;

    /// <summary>
    /// food station出口螢幕
    /// </summary>
    public BodyRotation[] _mealExit;

    /// <summary>
    /// candy station出口螢幕
    /// </summary>
    public BodyMove[] _candyExit;

    /// <summary>
    /// These are active only while the exit screens are open: off at Start and in FoodExitBarClose,
    /// on in FoodExitBarOpen.
    /// </summary>
    public GameObject[] exitCollider;

    void Start()
    {
        for (int i = 0; i < exitCollider.Length; i++)
        {
            exitCollider[i].SetActive(false);
        }
        // Needs an object tagged PullRing that carries a DragPullRing, otherwise the lookup
        // returns null and GetComponent throws.
        _dragPullRing = GameObject.FindWithTag("PullRing").GetComponent<DragPullRing>();
        // Buttons start neither clickable nor animated; ButtonCanClick turns both on.
        leftButton.GetComponent<CircleCollider2D>().enabled = false;
        rightButton.GetComponent<CircleCollider2D>().enabled = false;
        leftButtonAnim = leftButton.GetComponent<Animator>();
        rightButtonAnim = rightButton.GetComponent<Animator>();
        leftButtonAnim.enabled = false;
        rightButtonAnim.enabled = false;
        FoodExitBarClose();
    }
    
    void Update()
    {
        // Each timer stops growing once it reaches foodGapTime, so a long idle allows only one
        // immediate click spawn, not a stored backlog.
        if (leftFoodTime < foodGapTime)
        {
            leftFoodTime += Time.deltaTime;
        }
        if (rightFoodTime < foodGapTime)
        {
            rightFoodTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// station 啟動
    /// </summary>
    public void StationWarmingUp()
    { 
        // Rigidbodies are added at 3 s, after the exits and their colliders open at 2 s.
        Invoke("ButtonCanClick", 3f); //按鈕出現
        Invoke("FoodExitBarOpen", 2f); //食物製造口打開
        Invoke("AddFoodRigidbody", 3f); //給食物添加剛體元件
    }

    /// <summary>
    /// station 結束 
    /// </summary>
    public void StationFinish()
    {
        ButtonCannotClick(); //按鈕消失
        FoodExitBarClose(); //食物製造口關閉
        // Bodies are removed only 4 s after the buttons and exits close.
        Invoke("DestroyFoodRigidbody", 4f); //刪除剛體元件
    }
    
    /// <summary>
    /// 添加食物內部剛體元件
    /// </summary>
    private void AddFoodRigidbody()
    {
        // Searches the whole scene for active Food-tagged objects, not only this station's
        // children; an empty result just skips the loop.
        allFood = GameObject.FindGameObjectsWithTag("Food");
        if (allFood != null)
        {
            for (int i = 0; i < allFood.Length; i++)
            {
                allFood[i].AddComponent<Rigidbody2D>();
            }
        }
    }

    /// <summary>
    /// 刪除食物剛體元件
    /// </summary>
    private void DestroyFoodRigidbody()
    {
        allFood = GameObject.FindGameObjectsWithTag("Food");
        if (allFood != null)
        {
            for (int i = 0; i < allFood.Length; i++)
            {
                Destroy(allFood[i].rigidbody2D);
            }
        }
    }

    /// <summary>
    /// food出口螢幕動畫打開
    /// </summary>
    private void FoodExitBarOpen()
    {
        // Each station type drives its own exit screens; the colliders below switch for every
        // type.
        if (_stationType == StationType.MealStation)
        {
            for (int i = 0; i < _mealExit.Length; i++)
            {
                _mealExit[i].RotationPlay();
            }
        }
        if (_stationType == StationType.FruitStation || _stationType == StationType.CandyStation)
        {
            for (int i = 0; i < _candyExit.Length; i++)
            {
                _candyExit[i].MovePlayForward();
            }
        }
        for (int i = 0; i < exitCollider.Length; i++)
        {
            exitCollider[i].SetActive(true);
        }
    }

    /// <summary>
    /// food出口螢幕動畫關閉
    /// </summary>
    private void FoodExitBarClose()
    {
        if (_stationType == StationType.MealStation)
        {
            for (int i = 0; i < _mealExit.Length; i++)
            {
                _mealExit[i].RotationRevert();
            }
        }
        if (_stationType == StationType.FruitStation || _stationType == StationType.CandyStation)
        {
            for (int i = 0; i < _candyExit.Length; i++)
            {
                _candyExit[i].MovePlayReverse();
            }
        }
        for (int i = 0; i < exitCollider.Length; i++)
        {
            exitCollider[i].SetActive(false);
        }
    }

    /// <summary>
    /// food station按鈕出現
    /// </summary>
    private void ButtonCanClick()
    {
        leftButton.GetComponent<CircleCollider2D>().enabled = true;
        rightButton.GetComponent<CircleCollider2D>().enabled = true;
        leftButtonAnim.enabled = true;
        // Both buttons restart their animation from 22% of its length.
        leftButtonAnim.Play("Button Animation", -1, 0.22f);
        rightButtonAnim.enabled = true;
        rightButtonAnim.Play("Button Animation", -1, 0.22f);

        // Slot counting resumes after the foods already parented on each side. For example, 3
        // children make the next left food slot 4.
        foodNum_1 = foodTransform_1.childCount;
        foodNum_2 = foodTransform_2.childCount;
    }

    /// <summary>
    /// food station按鈕消失
    /// </summary>
    private void ButtonCannotClick()
    {
        leftButtonAnim.enabled = false;
        // Resets any scale the now-disabled animation left on the buttons.
        leftButton.transform.localScale = new Vector3(1,1,1);
        rightButtonAnim.enabled = false;
        rightButton.transform.localScale = new Vector3(1, 1, 1);

        leftButton.GetComponent<CircleCollider2D>().enabled = false;
        rightButton.GetComponent<CircleCollider2D>().enabled = false;
        // Also cancels any repeat spawning from a held button.
        LeftButtonOffPress();
        RightButtonOffPress();
    }

    /// <summary>
    /// 左按鈕按下事件
    /// </summary>
    public void LeftButtonOnPress()
    {
        // While held, the first spawn comes after foodGapTime and then one more every foodGapTime,
        // until LeftButtonOffPress cancels it.
        InvokeRepeating("InstantiateFirstFood", foodGapTime, foodGapTime);
        // Stops the idle animation; only ButtonCanClick turns it back on.
        leftButtonAnim.enabled = false;
        _dragPullRing.PullRingJoin();
        App.MgrAudio.Play(leftButtonAudio, false, 1f, 1f);
    }

    public void LeftButtonOnClick()
    {
        // A click needs half a gap since the last click. With foodGapTime 1, clicks can spawn at
        // most every 0.5 s.
        if (leftFoodTime >= foodGapTime*0.5f)
        {
            leftFoodTime = 0f;
            InstantiateFirstFood();
        }
    }

    public void LeftButtonOffPress()
    {
        CancelInvoke("InstantiateFirstFood");
    }

    private void InstantiateFirstFood()
    {
        // Slots wrap: with foodMaxNum 5 they go 1, 2, 3, 4, 5, 1, so the sixth food reuses slot 1.
        if (foodNum_1 < foodMaxNum)
        {
            foodNum_1 = foodNum_1 + 1;//*****刪除開頭的食物******
        }
        else  foodNum_1 = 1;
        // A food already holding this slot name is the oldest on this side; its DestoryFoods
        // coroutine, run on this component, removes it before the new one takes the name.
        GameObject oldFirstFood = GameObject.Find("FristFood_" + foodNum_1);
        if (oldFirstFood != null)
        {
            StartCoroutine(oldFirstFood.GetComponent<DestoryFood>().DestoryFoods());
        }

        // Random.Range with integers excludes 17, so the z value passed is 0.5 to 1.6.
        GameObject newFirstFood = (GameObject)Instantiate(Food_1, foodSpawn_1.transform.position, Quaternion.EulerAngles(0f, 0f, Random.Range(5,17) * 0.1f));
        newFirstFood.name = "FristFood_" + foodNum_1;
        // Parenting under foodTransform_1 is what ButtonCanClick counts when it reseeds the slot
        // number.
        newFirstFood.transform.parent = foodTransform_1;//把食物放到foodTransform_1進行管理******
    }

    /// <summary>
    /// Right-side counterpart of LeftButtonOnClick, using rightFoodTime and InstantiateSecondFood.
    /// </summary>
    public void RightButtonOnClick()
    {
        if (rightFoodTime >= foodGapTime*0.5f)
        {
            rightFoodTime = 0f;
            InstantiateSecondFood();
    }
    }

    public void RightButtonOnPress()
    {
        InvokeRepeating("InstantiateSecondFood", foodGapTime, foodGapTime);
        rightButtonAnim.enabled = false;
        _dragPullRing.PullRingJoin();
        App.MgrAudio.Play(rightButtonAudio, false, 1f, 1f);
    }
    
    public void RightButtonOffPress()
    {
        CancelInvoke("InstantiateSecondFood");
    }
    
    /// <summary>
    /// Mirrors InstantiateFirstFood with foodNum_2, Food_2, foodSpawn_2, foodTransform_2 and
    /// SecondFood_ names.
    /// </summary>
    private void InstantiateSecondFood()
    {
        if (foodNum_2 < foodMaxNum)
        {
            foodNum_2 = foodNum_2 + 1;//*****刪除開頭的食物******
        }
        else foodNum_2 = 1;

        GameObject oldSecondFood = GameObject.Find("SecondFood_" + foodNum_2);
        if (oldSecondFood != null)
        {
            StartCoroutine(oldSecondFood.GetComponent<DestoryFood>().DestoryFoods());
        }

        GameObject newSecondFood = (GameObject)Instantiate(Food_2, foodSpawn_2.transform.position, Quaternion.EulerAngles(0f, 0f, Random.Range(5, 17) * 0.1f));
        newSecondFood.name = "SecondFood_" + foodNum_2;
        newSecondFood.transform.parent = foodTransform_2;//把食物放到foodTransform_2進行管理******
    }
}
