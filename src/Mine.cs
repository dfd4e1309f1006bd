/*
 * Holds a coin value that the player mines by tapping it or hitting it with balls, each hit paying
 * out up to what is left. MineField creates it and calls StartWith, and it calls
 * MineField.RemoveMine when the value runs out. OnMouseDown and OnHitBall both compute a hit size,
 * pay the player and pass the full hit to DecreaseValue. Above zero, DecreaseValue fires
 * onDecreaseValue and refreshes the text and tint; at zero or below it clamps and Disappear runs.
 * diedFlag stops both input paths once the mine has been removed.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


[Obsolete]
public class Mine : MonoBehaviour {

    //CONSTANTS---------------------

    //SERIALIZABLE FIELDS-----------
    [SerializeField]
    private TextMesh valueText;
    [SerializeField]
    private ParticleSystem tapParticle;
    [SerializeField]
    private int particleBurstCount = 30;
    [Header("Color")]
    [SerializeField]
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    private Color maxColor;
    [Space]
    [SerializeField]
    private UnityEvent onDecreaseValue = new UnityEvent();
    [SerializeField]
    private UnityEvent onTapped = new UnityEvent();

    //NON_SERIALIZABLE FIELDS
    private bool diedFlag;
    private MineField mineField;
    private double maxCoinsValue;


    //PROPERTES---------------------
    public Vector2 MineCellPos { get; private set; }
    public double CoinsValue { get; private set; }
    

    //UNITY_METHODS-----------------

    //HANDLERS----------------------

    //MEMBERS-----------------------
    public void StartWith(float coinsValue, Vector2 mineCellPos, Vector3 topLeftPosition,MineField mineField) {
        // maxCoinsValue keeps the starting value so UpdateColor can scale by the fraction left;
        // the object is activated only after its position, text and color are set.
        this.mineField = mineField;
        MineCellPos = mineCellPos;
        CoinsValue = coinsValue;
        maxCoinsValue = coinsValue;
        transform.position = topLeftPosition;

        DisplayValue();

        UpdateColor();

        gameObject.SetActive(true);
    }
   

    public void OnMouseDown() {
        // Disappear sets this flag, so taps that arrive after removal do nothing.
        if (diedFlag) {
            return;
        }

        var playerData = Entry.Instance.playerDataObject.Data;

        double tapValue = playerData.TapValue;
        if (playerData.IsTapBoosted) {           
            tapValue *= Entry.Instance.gameBalance.tapBoostPower;
        }

        // The payout is capped at the remaining value: a tap of 50 on a mine holding 20 adds 20
        // coins, while DecreaseValue still gets 50 and clamps to zero.
        playerData.AddCoins(Math.Min(tapValue, CoinsValue));
        DecreaseValue(tapValue);

        onTapped.Invoke();

        if (!tapParticle.isPlaying) {
            tapParticle.Play();
            tapParticle.Emit(particleBurstCount);
        } else { 
            tapParticle.Emit(particleBurstCount);            
        }
    }

    private void DecreaseValue(double coinsValue) {
        CoinsValue -= coinsValue;
        // Overshoot is clamped so CoinsValue never goes negative; the event, text and color
        // updates are skipped here because the mine is removed.
        if (CoinsValue <= 0) {
            CoinsValue = 0;
            Disappear();
        } else {
            onDecreaseValue.Invoke();

            DisplayValue();

            UpdateColor();
        }
    }

    [ContextMenu("Disappear")]
    private void Disappear() {

        // Hands the cell back to MineField's free slots and lowers its live count before the
        // object is destroyed.
        mineField.RemoveMine(this);
        DestroyObject(gameObject);
        diedFlag = true;
    }

    private void DisplayValue() {
        valueText.text = BigNumberStringUnited.ToLargeNumberString(CoinsValue);
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        string tag = collision.gameObject.tag;
        if (tag == "ball") {
            OnHitBall(collision.gameObject);
        }
    }

    private void OnHitBall(GameObject ballGaneObject) {
        if (diedFlag) {
            return;
        }
        var ball = ballGaneObject.GetComponent<Ball>();
        var playerData = Entry.Instance.playerDataObject.Data;

        double ballDamage = ball.MaxDamageValue;
        if (playerData.IsBallBoosted) {
            ballDamage *= Entry.Instance.gameBalance.ballBoostPower; 
        }

        // Ball hits add to coinsStorage directly instead of calling AddCoins, with the same cap at
        // the remaining value.
        Entry.Instance.playerDataObject.Data.coinsStorage += Math.Min(ballDamage, CoinsValue);
        DecreaseValue(ballDamage);
    }

    private void UpdateColor() {
        Color newColor = maxColor;
        // Only red follows the remaining fraction: at 25 of 100 the red channel is 0.25, and
        // green, blue and alpha stay as maxColor.
        newColor.r = (float)(CoinsValue / maxCoinsValue);
        spriteRenderer.color = newColor;
    }
    

}
