/*
 * A collectable coin that waits where it was placed until a magnetic ability is active and the
 * player is within a configured range, then homes in on the player. When it touches the player it
 * plays its effects, sends a touch packet and returns itself to RandomBoxManager's recycle bin.
 * FixedUpdate calls whatever method updator holds, so Idle and MoveToPlayer work as a two-state
 * machine, and Open resets it to Idle on reuse.
 */
using UnityEngine;
using System;
using RALNEZO.Content.Flyweight;

namespace RALNEZO
{
public class CoinBox : MonoBehaviour
{
    /// <summary>
    /// Static, so one flyweight lookup under the rb_itembox key is shared by every coin; Open
    /// fetches it only while it is still null.
    /// </summary>
    public static RALNEZO.Content.Flyweight.RandomBox
        boxFly = null;

    public long cellIndex;

    /// <summary>
    /// Current per-physics-step behaviour; Awake sets it before the first FixedUpdate call.
    /// </summary>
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

    /// <summary>
    /// Only the player layer counts. The effect reads this coin's position before Release
    /// deactivates it and moves it to the recycle bin.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer
            !=
            MonoSingletonUndying<Layers>.Inst.playerLayer)
        {
            return;
        }

        PlayEffect();
        ExecuteAbility(col);
        RandomBoxManager.Inst.Release(this);
    }

    public void Open(long _cellIndex)
    {
        cellIndex = _cellIndex;
        updator = Idle;

        if (boxFly == null)
        {
            RALNEZO.Content.Flyweight.RandomBox.POOL.Get("rb_itembox",out boxFly);
        }
    }

    void ExecuteAbility(Collider col)
    {
        PlayerTouchCoinBox packet =
            PlayerTouchCoinBox.Instance();
        packet.coin = gameObject;
        packet.Execute();
    }

    void PlayEffect()
    {
        FX onPlayerFX = FXFactory.CREATE(Define.FxType.CoinDestroy);

        if (null != onPlayerFX)
        {
            onPlayerFX.gameObject.transform.position = this.transform.position;
            if (effectOnPlayer)
            {
                onPlayerFX.gameObject.SetParent(PlayerGeometryFXHolder.Inst.gameObject);
            }
        }

        Effect fx = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.COIN_GET);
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

    /// <summary>
    /// Squared distances avoid a square root; e.g. a range of 5 gives 25, so a coin 4 units away
    /// (16) switches to MoveToPlayer with speed reset to 0.
    /// </summary>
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
    /// Each step covers the fraction speed of the remaining gap; speed grows by the factor per step
    /// and is capped at 1, which puts the coin exactly on the player.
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
