/*
 * An item box that moves and is picked up the same way as CoinBox. On touch it rolls the shared
 * flyweight box definition and grants the resulting item as a player ability. It idles until a
 * magnetic ability brings the player within range, then homes in with rising speed. After the
 * touch it plays its effects and returns to RandomBoxManager's recycle bin.
 */
using UnityEngine;
using System;
using RALNEZO.Content.Flyweight;

namespace RALNEZO
{
public class RandomBox : MonoBehaviour
{
    /// <summary>
    /// Static, so one flyweight lookup under the rb_itembox key serves every box; Open fetches it
    /// only while it is null.
    /// </summary>
    public static RALNEZO.Content.Flyweight.RandomBox
        boxFly = null;

    public long cellIndex;

    System.Action updator;
    float speed;

    public bool effectOnPlayer = true;

    void Awake()
    {
        updator = Idle;
    }

    void FixedUpdate()
    {
        updator();
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer
            !=
            MonoSingletonUndying<Layers>.Inst.playerLayer)
        {
            return;
        }

        PlayEffect();
        ExecuteAbility();
        RandomBoxManager.Inst.Release(this);
    }

    /// <summary>
    /// Runs on each reuse from the pool. It stores the owning cell index and resets to Idle, so a
    /// box recycled mid-flight does not keep homing.
    /// </summary>
    public void Open(long _cellIndex)
    {
        cellIndex = _cellIndex;
        updator = Idle;

        if (boxFly == null)
        {
            RALNEZO.Content.Flyweight.RandomBox.POOL.Get("rb_itembox", out boxFly);
        }
    }

    /// <summary>
    /// Stops without a grant if the flyweight was never loaded or the roll yields something that is
    /// not an Item.
    /// </summary>
    void ExecuteAbility()
    {
        if (boxFly == null) return;

        RALNEZO.Content.Flyweight.Item item
            = boxFly.Dice() as RALNEZO.Content.Flyweight.Item;
        if (item == null) return;

        PlayerAbilityWrapper.Add(item, PlayerGeometryFXHolder.Inst.gameObject);
    }

    void PlayEffect()
    {
        FX onPlayerFX = FXFactory.CREATE(Define.FxType.RandomBoxDestroy);

        if (null != onPlayerFX)
        {
            onPlayerFX.gameObject.transform.position = this.transform.position;
            if (effectOnPlayer)
            {
                onPlayerFX.gameObject.SetParent(PlayerGeometryFXHolder.Inst.gameObject);
            }
        }

        Effect fx
            = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.ITEMBOX_GET);
        EffectInput input = new EffectInput();
        input.Init();
        input.owner.Target = PlayerGeometryFXHolder.Inst.transform;
        input.location = Define.Attachement.Coordinate;
        input.managed = false;
        input.followOwner = true;
        input.pos = transform.position;
        input.rot = Quaternion.LookRotation(Vector3.up);
        fx.Open(input);
        //충돌 시점에 화면상 보여줘야 하기 때문에 플레이.
        fx.Play();
    }

    void Idle()
    {
        if (null == Player.Inst) return;
        if (false == PlayerAbilityWrapper.IsExist(Ability.Type.Magnetic)) return;

        Vector3 playerPos = Player.Inst.transform.position;
        float sqrDist = (playerPos - this.transform.position).sqrMagnitude;
        float sqrCoinToPlayerDist 
            = Mathf.Pow(MonoSingletonUndying<Pref>.Inst.interAct.coinToPlayerDist, 2.0f);

        if (sqrDist < sqrCoinToPlayerDist)
        {
            updator = MoveToPlayer;
            speed = 0;
        }
    }

    /// <summary>
    /// Each step moves speed times the remaining gap, and speed rises by cointSpeedFactor up to 1.
    /// E.g. a factor of 0.25 reaches the player on the fourth step.
    /// </summary>
    void MoveToPlayer()
    {
        Vector3 playerPos = Player.Inst.transform.position;
        Vector3 dir = playerPos - this.transform.position;
           
        speed += MonoSingletonUndying<Pref>.Inst.interAct.cointSpeedFactor;
        if (1 < speed) speed = 1.0f;
        dir *= speed;
        
        this.transform.position += dir;
    }
}
}
