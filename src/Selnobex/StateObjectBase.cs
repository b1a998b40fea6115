/*
 * Base for components driven by a StateMachine. A subclass fills stateList in the order of
 * TState's values and creates stateMachine, usually in Start. ChangeState and IsCurrentState then
 * map an enum value to its list entry by converting it to an int, and Update runs the current
 * state each frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ステートで動くオブジェクトの基底クラス
/// 持ち主はStartでstateListを列挙の順に埋め、stateMachineを作る
/// 列挙の値がstateListの番号になる
/// </summary>
public class StateObjectBase<TOwner, TState> : MonoBehaviour
    where TState : struct, IConvertible
{
    //ステートの一覧（列挙の順）
    protected List<State<TOwner>> stateList = new List<State<TOwner>>();

    //ステートマシン
    protected StateMachine<TOwner> stateMachine;

    /// <summary>
    /// ステートを切り替える
    /// まだステートマシンが無い（Start前）なら何もしない
    /// </summary>
    public void ChangeState(TState _state)
    {
        if (stateMachine == null)
        {
            return;
        }

        // An enum value of 2 picks stateList[2]. A value beyond the list's length throws
        // ArgumentOutOfRangeException from the List indexer.
        stateMachine.ChangeState(stateList[Convert.ToInt32(_state)]);
    }

    /// <summary>
    /// 今のステートかどうか
    /// </summary>
    public bool IsCurrentState(TState _state)
    {
        if (stateMachine == null || stateMachine.CurrentState == null)
        {
            return false;
        }

        // This is a reference comparison, so it is true only for the same State instance held in
        // stateList.
        return stateMachine.CurrentState == stateList[Convert.ToInt32(_state)];
    }

    // 毎フレーム今のステートのExecuteを呼ぶ
    protected void Update()
    {
        if (stateMachine != null)
        {
            stateMachine.Update();
        }
    }
}
