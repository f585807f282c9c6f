/*
 * Holds a messagebox change reply: errorcode, three long values (stamina, mito, cash), a list of
 * Item entries and one Car record, published through the EventManager from a pooled instance. Init
 * clears the item list and resets the Car in place, so both containers are created once per object
 * and reused across pool cycles.
 */
namespace RALNEZO {
  using System.IO;
  using UnityEngine;
  using System.Collections.Generic;

  public class ModifyMessageboxRes : IEvent {
    public long type;
    public long errorcode;
    public long context;
    public long stamina;
    public long mito;
    public long cash;
    public List<Item> item = new List<Item>();
    public Car car = new Car();

    public ModifyMessageboxRes() {}

    public override void Init() {
      Singleton<SimplePool<ModifyMessageboxRes>>.Inst.limit = 0;
      type = 236L;
      errorcode = 0L;
      context = 0L;
      // Clear drops the Item entries without calling their Init. The list object itself is kept.
      item.Clear();

      // The null check covers a caller having set the public car field to null. The reset is then
      // skipped and car stays null.
      if ( car != null ) {
        car.Init();
      }

      stamina = 0L;
      mito = 0L;
      cash = 0L;
    }

    public override void Dispose() {
      Init();
    }

    public override void Execute() {
      Singleton<EventManager>.Inst.Notify(this);
      Dispose();
      Singleton<SimplePool<ModifyMessageboxRes>>.Inst.Release(this);
    }

    public static void EXECUTE() {
      ModifyMessageboxRes rp = Instance();
      rp.Execute();
    }

    public static ModifyMessageboxRes Instance() {
      ModifyMessageboxRes rp = Singleton<SimplePool<ModifyMessageboxRes>>.Inst.Create();
      rp.Init();
      return rp;
    }

    public static void Register(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Register(typeof(ModifyMessageboxRes), handler);
    }

    public static void Unregister(EventManager.IHandler handler) {
      Singleton<EventManager>.Inst.Unregister(typeof(ModifyMessageboxRes), handler);
    }

    public class Item {
      public long gid;
      public string id;
      public long stack;
      public long upgrade;
      public long optionval;
      public long cargid;
      public long carslot;

      public Item() {}

      public void Init() {
        gid = 0L;
        id = string.Empty;
        stack = 0L;
        upgrade = 0L;
        optionval = 0L;
        cargid = 0L;
        carslot = 0L;
      }
    }

    public class Car {
      public long gid;
      public string id;
      public long level;

      public Car() {}

      /// <summary>
      /// Runs from the outer Init on every reset, so a reused reply starts with gid 0, an empty id
      /// and level 0.
      /// </summary>
      public void Init() {
        gid = 0L;
        id = string.Empty;
        level = 0L;
      }
    }
  }
}
