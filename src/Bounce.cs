/*
 * Drives the player ball. Each frame it reads the arrow keys and Space, or the on-screen button
 * flags. It sets horizontal velocity unless a linecast finds a wall on that side, and sets
 * vertical velocity to jumpHeight when a downward linecast finds ground. Speed, Gravity and
 * JumpSupport change a value and hand a restore action to the shared TimerBar, and Pumper and
 * Deflater switch scale and the water effectors' masks. ResetJumpPop is where jumpHeight is
 * recomputed from the state flags, so the code calls it after isJumpSupport, isPumper or isWater
 * changes.
 */
using System;
using System.Collections.Generic;
using Rooster;
using UnityEngine;

public class Bounce : SingletonGame<Bounce>
{
    public Rotate rotate;
    public LayerMask groundMask;
    public LayerMask waterMask;
    public Action OnJumpAction;

    public Action OnJumpUpAction;

    private Transform trans;
    private CircleCollider2D DAOcircleCollider;
    private Rigidbody2D DAOrigid;

    private Vector3 checkPoint;

    private bool isDeath;

    public float moveSpeed = 3;
    public float jumpHeight = 7.7f;

    /// <summary>
    /// Copied from the inspector values in Awake; Speed's end restores beginMoveSpeed, and
    /// ResetJumpPop falls back to beginJumpHeight.
    /// </summary>
    private float beginMoveSpeed;
    private float beginJumpHeight;
    private bool isPumper;

    /// <summary>
    /// Endpoints reused by the wall and ground probes on each call.
    /// </summary>
    private Vector2 vWallRight;
    private Vector2 vWallLeft;
    private Vector2 vGround;
    /// <summary>
    /// Filled by the first DeactiveWater call from the Water-tagged objects, then reused by
    /// ActiveWater and DeactiveWater.
    /// </summary>
    private List<BuoyancyEffector2D> waterList;

    private ETCButton buttonLeft;
    private ETCButton buttonRight;
    private ETCButton buttonJump;

    /// <summary>
    /// Set and cleared by the on-screen button handlers; Update ORs them with the keyboard keys.
    /// </summary>
    private bool left;
    private bool right;
    private bool up;

    /// <summary>
    /// Each flag blocks its power-up from starting again while it runs, so a repeated pickup
    /// neither stacks nor restarts the timer.
    /// </summary>
    private bool isSpeed;
    private bool isJumpSupport;
    private bool isGravity;
    private bool isWater;

    private void Awake()
    {
        trans = transform;
        waterList = new List<BuoyancyEffector2D>();
        DAOcircleCollider = GetComponent<CircleCollider2D>();
        DAOrigid = GetComponent<Rigidbody2D>();
        beginMoveSpeed = moveSpeed;
        beginJumpHeight = jumpHeight;

        // Runs while waterList is still empty, so it takes the search branch and collects every
        // Water-tagged effector.
        DeactiveWater();

        buttonLeft = GameObject.Find("ButtonLeft").GetComponent<ETCButton>();
        buttonRight = GameObject.Find("ButtonRight").GetComponent<ETCButton>();
        buttonJump = GameObject.Find("ButtonJump").GetComponent<ETCButton>();

        // Pairs with DeActiveController; each call adds another listener to each button.
        ActiveController();
    }

    private void Start()
    {
        // The spawn position is the first respawn point, so a death before any ItemCheckPoint
        // returns here.
        SetCheckPoint(trans.position);
    }

    private void OnMoveLeft()
    {
        left = true;
    }

    private void OnMoveLeftUp()
    {
        left = false;
    }

    private void OnMoveRight()
    {
        right = true;
    }

    private void OnMoveRightUp()
    {
        right = false;
    }

    private void OnJump()
    {
        // Under reversed gravity, holding jump sets gravityScale back to 1, and OnJumpUp sets it
        // to -1 again.
        GravityDown();
        up = true;
    }

    private void OnJumpUp()
    {
        GravityUp();
        // Releasing jump drops any height added by JumpPop.
        ResetJumpPop();
        up = false;
    }

    private void Update()
    {
        // Left is checked first, so with both held the ball goes left; right is tried only when
        // left isn't pressed or a wall blocks it.
        if ((Input.GetKey(KeyCode.LeftArrow) || left) && !IsWallLeft())
        {
            DAOrigid.velocity = new Vector2(-moveSpeed, DAOrigid.velocity.y);
            rotate.Play(DirectionBounce.Left);
        }
        else if ((Input.GetKey(KeyCode.RightArrow) || right) && !IsWallRight())
        {
            DAOrigid.velocity = new Vector2(moveSpeed, DAOrigid.velocity.y);
            rotate.Play(DirectionBounce.Right);
        }
        else
        {
            // With no usable input the ball stops sideways at once, keeping its vertical speed.
            DAOrigid.velocity = new Vector2(0, DAOrigid.velocity.y);
            rotate.Stop();
        }

        if (Input.GetKey(KeyCode.Space) || up)
        {
            // Jumping needs ground within radius × scale.y + 0.25 below the centre, e.g. 0.5 × 1.5
            // + 0.25 = 1.0 when pumped. It also needs gravity not to be reversed.
            if (IsGround() && !isGravity)
            {
                DAOrigid.velocity = new Vector2(DAOrigid.velocity.x, jumpHeight);

                // The same probe is run again to find a JumpPop-tagged surface. Each frame it hits
                // adds 1.5, e.g. 7.7 then 9.2, until ResetJumpPop.
                RaycastHit2D hit = Physics2D.Linecast(trans.position, new Vector2(trans.position.x, trans.position.y - DAOcircleCollider.radius * trans.localScale.y - 0.25f), groundMask);
                if (hit && hit.collider != null && hit.collider.CompareTag("JumpPop"))
                {
                    JumpPop();
                }
            }
        }

        // The water probe uses waterMask and a shorter margin of 0.1.
        RaycastHit2D hit2 = Physics2D.Linecast(trans.position, new Vector2(trans.position.x, trans.position.y - DAOcircleCollider.radius * trans.localScale.y - 0.1f), waterMask);
        if (hit2 && hit2.collider != null)
        {
            // Water counts only when the ball isn't pumped. isWater is set before ResetJumpPop, so
            // the height becomes 6.5.
            if (hit2.collider.CompareTag("Water") && !isPumper && !isWater)
            {
                isWater = true;
                ResetJumpPop();
                SoundManager.Instance.PlaySound("water");
            }
        }
        else
        {
            // Leaving water restores the height for the current state.
            if (isWater)
            {
                isWater = false;
                ResetJumpPop();
            }
        }
    }

    public void SetCheckPoint(Vector3 position)
    {
        checkPoint = position;
    }

    public void Death()
    {
        // isDeath ignores further hits until 0.1 s after respawn. When UpdateLife ends the game,
        // the callback never runs and isDeath stays true.
        if (!isDeath)
        {
            isDeath = true;
            SoundManager.Instance.PlaySound("die");
            SingletonGame<GameManager>.Instance.UpdateLife(-1, () =>
            {
                trans.position = checkPoint;
                Run.After(0.1f, () =>
                {
                    isDeath = false;
                });
            });
        }
    }



    private bool IsWallRight()
    {
        // The reach uses localScale.y plus a 0.015 margin, and the same holds for the left probe.
        vWallRight.x = trans.position.x + DAOcircleCollider.radius * trans.localScale.y + 0.015f;
        vWallRight.y = trans.position.y;
        return Physics2D.Linecast(trans.position, vWallRight, groundMask);
    }

    private bool IsWallLeft()
    {
        vWallLeft.x = trans.position.x - DAOcircleCollider.radius * trans.localScale.y - 0.015f;
        vWallLeft.y = trans.position.y;
        return Physics2D.Linecast(trans.position, vWallLeft, groundMask);
    }

    private bool IsGround()
    {
        vGround.x = trans.position.x;
        vGround.y = trans.position.y - DAOcircleCollider.radius * trans.localScale.y - 0.25f;
        return Physics2D.Linecast(trans.position, vGround, groundMask);
    }

    /// <summary>
    /// Starting a different power-up restarts the single shared TimerBar, which resets the speed
    /// when it ends.
    /// </summary>
    public void Speed()
    {
        if (isSpeed)
        {
            return;
        }

        moveSpeed = 7;
        isSpeed = true;
        SingletonGame<TimerBar>.Instance.StartTimer(() =>
        {
            isSpeed = false;
            moveSpeed = beginMoveSpeed;
        });
    }

    public void Gravity()
    {
        if (isGravity)
        {
            return;
        }

        // A scale of -1 pulls the ball up; Update refuses to jump while isGravity is set.
        DAOrigid.gravityScale = -1;
        isGravity = true;
        SingletonGame<TimerBar>.Instance.StartTimer(() =>
        {
            isGravity = false;
            DAOrigid.gravityScale = 1;
        });
    }

    private void GravityDown()
    {
        if (!isGravity)
        {
            return;
        }

        DAOrigid.gravityScale = 1;
    }

    private void GravityUp()
    {
        if (!isGravity)
        {
            return;
        }

        DAOrigid.gravityScale = -1;
    }

    public void JumpSupport()
    {
        if (isJumpSupport)
        {
            return;
        }

        // The end action clears the flag before ResetJumpPop, so the height falls to the pumped,
        // water or starting value.
        jumpHeight = 20.7f;
        isJumpSupport = true;
        SingletonGame<TimerBar>.Instance.StartTimer(() =>
        {
            isJumpSupport = false;
            ResetJumpPop();
        });
    }

    public void JumpPop()
    {
        jumpHeight += 1.5f;
    }

    public void ResetJumpPop()
    {
        // Priority is JumpSupport 20.7, then pumped 8.7, then water 6.5, then the starting height.
        if (isJumpSupport)
        {
            jumpHeight = 20.7f;
        }
        else
        {
            if (isPumper)
            {
                jumpHeight = 8.7f;
            }
            else
            {
                if (isWater)
                {
                    jumpHeight = 6.5f;
                }
                else
                {
                    jumpHeight = beginJumpHeight;
                }
            }
        }

    }

    public void Pumper()
    {
        if (isPumper)
        {
            return;
        }

        // isPumper is set before ResetJumpPop so that the 8.7 case is chosen.
        ActiveWater();
        isPumper = true;
        ResetJumpPop();
        trans.localScale = Vector3.one * 1.5f;
    }

    public bool IsPumper()
    {
        return isPumper;
    }

    public void Deflater()
    {
        if (!isPumper)
        {
            return;
        }

        DeactiveWater();
        isPumper = false;
        ResetJumpPop();
        trans.localScale = Vector3.one;
    }

    private void ActiveWater()
    {
        if (waterList != null && waterList.Count > 0)
        {
            for (int i = 0; i < waterList.Count; i++)
            {
                // The effectors act only on colliders on layer 8.
                waterList[i].colliderMask = 1 << 8;
            }
        }
    }

    private void DeactiveWater()
    {
        if (waterList != null && waterList.Count > 0)
        {
            for (int i = 0; i < waterList.Count; i++)
            {
                // Every effector's colliderMask is set to Int32.MinValue.
                waterList[i].colliderMask = Int32.MinValue;
            }
        }
        else
        {
            GameObject[] waterArr = GameObject.FindGameObjectsWithTag("Water");
            if (waterArr.Length > 0)
            {
                for (int i = 0; i < waterArr.Length; i++)
                {
                    BuoyancyEffector2D buoyancy = waterArr[i].GetComponent<BuoyancyEffector2D>();
                    buoyancy.colliderMask = Int32.MinValue;
                    waterList.Add(buoyancy);
                }
            }
        }
    }

    public void DeActiveController()
    {
        // This removes every listener on these events, including any added elsewhere.
        buttonLeft.onDown.RemoveAllListeners();
        buttonLeft.onUp.RemoveAllListeners();
        buttonRight.onDown.RemoveAllListeners();
        buttonRight.onUp.RemoveAllListeners();
        buttonJump.onDown.RemoveAllListeners();
        buttonJump.onUp.RemoveAllListeners();
    }

    public void ActiveController()
    {
        buttonLeft.onDown.AddListener(OnMoveLeft);
        buttonLeft.onUp.AddListener(OnMoveLeftUp);
        buttonRight.onDown.AddListener(OnMoveRight);
        buttonRight.onUp.AddListener(OnMoveRightUp);
        buttonJump.onDown.AddListener(OnJump);
        buttonJump.onUp.AddListener(OnJumpUp);
    }
}
