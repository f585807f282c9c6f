/*
 * Holds the loader nodes registered for one loading category and runs them in registration order.
 * Open creates the node list, Register appends nodes and sets Ready, Ready announces Starting
 * through a Loading event, and Load is an iterator, stepped by LoadingCon.PerformLoad, that calls
 * each node's loader once per step and yields the count it reports. Once the nodes are done and
 * the lobby FSM and AssetManager are idle, OnLoadFinished runs the linkers and completion
 * callbacks, broadcasts the Finished0 and Finished1 events and empties the list.
 */
using UnityEngine;

using System.Collections.Generic;

namespace RALNEZO
{
public class LoadingWorker
{
    /// <summary>
    /// One registered load job; loader returns how much of count a single step completed, and count
    /// is what remains.
    /// </summary>
    public class Node
    {
        public string                                               name;
        public Delegator.INT                                        loader;
        public Delegator.VOID                                       linker;
        public Delegator.VOID                                       onStart;
        public Delegator.VOID                                       onEnd;
        public Delegator.LoadingStep                                onComplete;

        public int                                                  count;
    }

    public enum State
    {
        None,
        Ready,
        Busy,
        Finished
    }

    public List<Node>       nodes;
    public RALNEZO.Loading.Cat   category;
    /// <summary>
    /// None after Open or Close, Ready once a node is registered, Busy while Load runs, and
    /// Finished when Load completes or when Ready or Load finds no nodes.
    /// </summary>
    public State            state;
    public int Count { get { if(null == nodes) { return 0; } return nodes.Count; } }
    /// <summary>
    /// curCount and maxCount are this worker's own totals, reset by Open; LoadingCon tracks its
    /// progress separately.
    /// </summary>
    int curCount            = 0;
    int maxCount            = 1;

    public void Open(RALNEZO.Loading.Cat cat)
    {
        nodes           = new List<Node>();
        category        = cat;
        maxCount        = 0;
        curCount        = 0;
        state           = State.None;
    }

    public void Close()
    {
        if(null != nodes)
        {
            nodes.Clear();
            nodes           = null;
        }
        state           = State.None;
    }

    public void Register(IEvent iEvent)
    {
        // Events other than Loading are ignored.
        if(iEvent is Loading)
        {
            Loading evt = iEvent as Loading;
            RegisterLoader(evt.count, evt.loader, evt.linker, evt.onStart, evt.onEnd, evt.onComplete);
        }
    }

    void RegisterLoader(int count, Delegator.INT loader, Delegator.VOID linker, Delegator.VOID onStart, Delegator.VOID onEnd, Delegator.LoadingStep callback)
    {
        // Registering while Load runs would change the list that Load's foreach is iterating,
        // which makes List enumeration throw.
        RALNEZO.Evaluation.ASSERT(State.Busy != state);
        state = State.Ready;

        maxCount += count;
        nodes.Add(new Node() {
                                    onComplete  = callback,
                                    loader      = loader,
                                    linker      = linker,
                                    onStart     = onStart,
                                    onEnd       = onEnd,
                                    count       = count
                                }
        );
    }

    public void Ready()
    {
        // With no nodes the worker becomes Finished right away and no Starting event is sent.
        if(nodes.Count == 0)
        {
            state = State.Finished;
            return;
        }
         
        Dev.Log.Normal("[DC] LoadingWorker Ready. " + category);

        RALNEZO.Loading instance = RALNEZO.Loading.Instance();
        instance.cat        = category;
        instance.step       = RALNEZO.Loading.Step.Starting;
        instance.Execute();
    }

    public System.Collections.IEnumerable Load()
    {
        // Ingame and Lobby first yield a one-second wait; it is not an int, so it adds no
        // progress.
        if(category == RALNEZO.Loading.Cat.Ingame)
        {
            yield return new WaitForSeconds(1f);
        }
        else if(category == RALNEZO.Loading.Cat.Lobby)
        {
            yield return new WaitForSeconds(1F);
        }


        // An empty list ends Load without OnLoadFinished, so no Finished events are sent.
        if(nodes.Count == 0)
        {
            state =  State.Finished;
            yield break;
        }

        Dev.Log.Normal("[DC] LoadingWorker Start. " + category);

        state = State.Busy;
        foreach(Node n in nodes)
        {
            // Nodes with no loader or nothing left get neither onStart nor onEnd.
            if(null == n.loader ||
                0 == n.count)
            {
                continue;
            }

            if(null != n.onStart)
            {
                n.onStart();
            }

            while(true)
            {
                int cnt = 0;
                // An exception counts as a step of 0, so the node's count stays the same and the
                // loader is called again.
                try
                {
                    cnt = n.loader();
                }
                catch(System.Exception e)
                {
                    Dev.Log.Error (e.ToString ());
                }
                // Example: count 5 with steps returning 2, 2 and 2 leaves 3, then 1, then 0 after
                // clamping, and the values yielded are 2, 2 and 2.
                n.count = Mathf.Max(n.count - cnt, 0);
                curCount = Mathf.Min(curCount + cnt, maxCount);
                yield return cnt;
                if(0 == n.count)
                {
                    break;
                }
            }

            if(null != n.onEnd)
            {
                n.onEnd();
            }
        }

        // When online, a lobby load also waits until the FSM is in its idle state; the -1 yields
        // add no progress, and a log line appears every 10 seconds of waiting.
        if(category == RALNEZO.Loading.Cat.Lobby && RALNEZO.BinaryProperty.isOnline && nodes.Count != 0)
        {
            float waitedSec = 0f;
            while(IFSM.current != RALNEZO.FSM.IdleState.Inst)
            {
                waitedSec += Time.deltaTime;
                if (waitedSec > 10f) {
                	waitedSec = 0f;
                	Dev.Log.Normal ("[DC] LoadingWorker waiting... FSM : " + category + " / current fsm is : " + IFSM.current);
                }
                yield return -1;
            }
        }

        if(null != RALNEZO.AssetManager.INST)
        {
            float waitedSec = 0f;
            // Waits out any AssetManager work, logging its reason every 10 seconds.
            while(RALNEZO.AssetManager.INST.IsBusy)
            {
                waitedSec += Time.deltaTime;
                if (waitedSec > 10f) {
                	waitedSec = 0f;
                	Dev.Log.Normal ("[DC] LoadingWorker waiting... AssetManager : " + category + " : " + RALNEZO.AssetManager.INST.WhyBusy);
                }
                yield return -1;
            }            
        }

        // State becomes Finished before any callback runs.
        state = State.Finished;
        OnLoadFinished();
        // This closing 0 is what makes PerformLoad move on to the next worker.
        yield return 0;
    }

    void OnLoadFinished()
    {
        Dev.Log.Normal("[DC] LoadingWorker Completed. " + category);
        // Runs three passes in order: every linker first, then every onComplete with Finished0,
        // then every onComplete with Finished1; an exception is logged and the pass continues with
        // the next node.
        foreach(Node n in nodes)
        {
            if(null != n.linker)
            {
                try
                {
                    n.linker();
                }
                catch(System.Exception e)
                {
                    Dev.Log.Error (e.ToString ());
                }
            }
        }

        Dev.Log.Warning("[DC] LoadingWorker Completed. "+category+" : 1 loop end");

        foreach(Node n in nodes)
        {
            if(null != n.onComplete)
            {
                try
                {
                    n.onComplete(RALNEZO.Loading.Step.Finished0);
                }
                catch(System.Exception e)
                {
                    Dev.Log.Error (e.ToString ());
                }
            }
        }
        Dev.Log.Warning("[DC] LoadingWorker Completed. "+category+" : 2 loop end");
        foreach(Node n in nodes)
        {
            if(null != n.onComplete)
            {
                try
                {
                    n.onComplete(RALNEZO.Loading.Step.Finished1);
                }
                catch(System.Exception e)
                {
                    Dev.Log.Error (e.ToString ());
                }
            }
        }
        Dev.Log.Warning("[DC] LoadingWorker Completed. "+category+" : 3 loop end");

        // The Finished0 and Finished1 events go out only after all node callbacks have run, in
        // that order.
        RALNEZO.Loading instance = RALNEZO.Loading.Instance();
        instance.cat = category;
        instance.step = RALNEZO.Loading.Step.Finished0;
        instance.Execute();

        instance      = RALNEZO.Loading.Instance();
        instance.cat  = category;
        instance.step = RALNEZO.Loading.Step.Finished1;
        instance.Execute();

        Dev.Log.Warning("[DC] LoadingWorker Completed. "+category+" : Excute event");

        // Dropping the delegates and clearing the list leaves the worker empty, so a later Ready
        // or Load finishes at once unless new nodes are registered.
        foreach(Node n in nodes)
        {
            n.onComplete    = null;
            n.loader        = null;
            n.linker        = null;
            n.onStart       = null;
            n.onEnd         = null;
            n.count         = 0;
        }
        nodes.Clear();
        Dev.Log.Warning("[DC] LoadingWorker Completed. "+category+" : clean UP");
    }
}
}
