/*
 * Defines pooled message objects that each carry a fixed numeric type code plus request or
 * response fields, such as user and session ids, error codes, product data, or lists of nested
 * records. Every class has the same life cycle. The static Instance draws an object from the
 * Singleton SimplePool for its own type and resets it with Init. The filled object's Execute then
 * hands it to EventManager.Notify, resets it again through Dispose, and releases it back to that
 * pool. Register and Unregister key handlers on the class's own Type, so each message class has
 * its own handler set in the shared EventManager.
 */
namespace RALNEZO {
    using System.Collections.Generic;

    /// <summary>
    /// Response message with no list: it carries a single nested Guildmember record that lives for
    /// the whole life of the pooled object and is reset in place rather than replaced.
    /// </summary>
    public class GrantGuildMemberPositionRes : IEvent {
        public long type = 0;
        /// <summary>
        /// Zero after every reset; a handler reading it sees zero unless the code that filled the
        /// object set it before Execute.
        /// </summary>
        public long errorcode = 0;
        public long context = 0;
        /// <summary>
        /// Created once with the object; Init calls its Init instead of allocating a new one, so
        /// the same nested instance is reused each time this object comes back from the pool.
        /// </summary>
        public Guildmember guildmember = new Guildmember();
        
        /// <summary>
        /// A bare constructor leaves type at 0 and the nested strings null; only Init writes the
        /// 342 code and empty strings, which is why Instance always runs Init before returning.
        /// </summary>
        public GrantGuildMemberPositionRes() {}

        /// <summary>
        /// Restores every field to its starting value, and Dispose and Instance both rely on it.
        /// Because Execute runs it through Dispose before release, an object taken from the pool
        /// has already been cleared once, and Instance clears it again.
        /// </summary>
        public override void Init() {
            // Writes 0 to the limit field of this class's shared pool on every reset, so any other
            // value set there is overwritten whenever an instance is created or executed.
            Singleton<SimplePool<GrantGuildMemberPositionRes>>.Inst.limit = 0;
            // The type code is rewritten on every reset, so a value changed by a sender does not
            // survive into the object's next use. Example: setting type to 999 and calling Execute
            // leaves the object with type 342 again after Dispose.
            this.type = 342L;
            this.errorcode = 0L;
            this.context = 0L;
            // The field is public and could be assigned null; in that case the reset skips it and
            // the field stays null, rather than throwing.
            if (this.guildmember != null) {
                this.guildmember.Init();
            }
        }

        /// <summary>
        /// Only clears the fields; it does not hand the object back to the pool. Execute does that
        /// after calling Dispose.
        /// </summary>
        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// Fill the fields before calling this. Once it returns, this object is cleared and back in
        /// the pool, so the caller must not use or keep it.
        /// </summary>
        public override void Execute() {
            // Notify runs while the fields still hold the filled values; any work that needs them
            // has to finish inside this call.
            Singleton<EventManager>.Inst.Notify(this);
            // Resets this same object, so any reference kept past Notify, including one to the
            // nested guildmember, now reads zeros, empty strings and the default type.
            this.Dispose();
            // Releases to the same pool that Instance draws from with Create; doing this after
            // Dispose means the pool only ever gets back cleared objects.
            Singleton<SimplePool<GrantGuildMemberPositionRes>>.Inst.Release(this);
        }
        
        /// <summary>
        /// Creates an instance and executes it right away without setting any field, so Notify
        /// receives only the defaults: type 342, zero errorcode and context, and an empty
        /// guildmember.
        /// </summary>
        public static void EXECUTE() {
            GrantGuildMemberPositionRes inst = Instance();
            inst.Execute();
        }

        /// <summary>
        /// The only path shown that both obtains an object from the pool and sets its type code;
        /// build messages through this rather than with new.
        /// </summary>
        public static GrantGuildMemberPositionRes Instance() {
            GrantGuildMemberPositionRes inst = Singleton<SimplePool<GrantGuildMemberPositionRes>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        /// <summary>
        /// Registration is keyed by this class's Type, so a handler added here is kept apart from
        /// handlers for other message classes.
        /// </summary>
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(GrantGuildMemberPositionRes), handler);
        }

        /// <summary>
        /// Uses the same Type key as Register, so it removes only what was added for this class.
        /// </summary>
        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(GrantGuildMemberPositionRes), handler);
        }
            
        /// <summary>
        /// Plain data record with no pool of its own; its strings stay null after new until its
        /// Init is called.
        /// </summary>
        public class Guildmember {
            public long UserNo = 0;
            public long guildid = 0;
            public long state = 0;
            public long cdate = 0;
            public long lastdate = 0;
            public string nickname;
            public string charid;
            public long charlevel = 0;

            public Guildmember() {}

            /// <summary>
            /// Called only from the outer Init in this file; clearing every field here means a
            /// reused response never leaks the previous member's values.
            /// </summary>
            public void Init() {
                this.UserNo = 0L;
                this.guildid = 0L;
                this.state = 0L;
                this.cdate = 0L;
                this.lastdate = 0L;
                this.nickname = string.Empty;
                this.charid = string.Empty;
                this.charlevel = 0L;
            }
        }
    }

    /// <summary>
    /// Request message holding an in-app product id and receipt string; Init gives it type 603,
    /// which is one less than the 604 its matching response class uses.
    /// </summary>
    public class InAppPurchaseAppleReq : IEvent {
        public long type = 0;
        /// <summary>
        /// Starts null for a bare new and becomes empty only after Init.
        /// </summary>
        public string userid;
        public long sessionid = 0;
        public long context = 0;
        public string productid;
        /// <summary>
        /// Holds the receipt exactly as assigned; nothing here checks, trims or limits it, and Init
        /// replaces it with an empty string.
        /// </summary>
        public string receipt_data;
        
        public InAppPurchaseAppleReq() {}

        /// <summary>
        /// Resets all six fields. The user, product and receipt strings come back as empty strings,
        /// not null, so readers can test for length without a null check when the object came from
        /// Instance.
        /// </summary>
        public override void Init() {
            // Same per-class pool limit write as in every Init here; it targets the
            // InAppPurchaseAppleReq pool only.
            Singleton<SimplePool<InAppPurchaseAppleReq>>.Inst.limit = 0;
            this.type = 603L;
            this.userid = string.Empty;
            this.sessionid = 0L;
            this.context = 0L;
            this.productid = string.Empty;
            this.receipt_data = string.Empty;
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// Fields are readable only for the duration of Notify; afterwards Dispose wipes the
        /// receipt and ids before the object returns to the pool.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<InAppPurchaseAppleReq>>.Inst.Release(this);
        }
        
        /// <summary>
        /// Sends a request with empty userid, productid and receipt_data, because nothing is
        /// assigned between Instance and Execute.
        /// </summary>
        public static void EXECUTE() {
            InAppPurchaseAppleReq inst = Instance();
            inst.Execute();
        }

        public static InAppPurchaseAppleReq Instance() {
            InAppPurchaseAppleReq inst = Singleton<SimplePool<InAppPurchaseAppleReq>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(InAppPurchaseAppleReq), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(InAppPurchaseAppleReq), handler);
        }
            
    }

    /// <summary>
    /// Response to the Apple purchase request, carrying a result string, the product id and two
    /// cash amounts; its type code 604 is the request's 603 plus one.
    /// </summary>
    public class InAppPurchaseAppleRes : IEvent {
        public long type = 0;
        public long errorcode = 0;
        public long context = 0;
        public string result;
        public string productid;
        /// <summary>
        /// Both cash fields reset to zero, so a handler cannot tell an unset amount from a real
        /// zero purely from these values.
        /// </summary>
        public long cash = 0;
        public long totalcash = 0;
        
        public InAppPurchaseAppleRes() {}

        /// <summary>
        /// Clears result and productid to empty strings and both amounts to zero, so a reused
        /// response never shows the previous purchase's totals.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<InAppPurchaseAppleRes>>.Inst.limit = 0;
            this.type = 604L;
            this.errorcode = 0L;
            this.context = 0L;
            this.result = string.Empty;
            this.productid = string.Empty;
            this.cash = 0L;
            this.totalcash = 0L;
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// The same Notify-then-reset-then-release order applies; copying cash or totalcash out
        /// must happen within Notify.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<InAppPurchaseAppleRes>>.Inst.Release(this);
        }
        
        /// <summary>
        /// Produces a response with errorcode 0, empty result and zero amounts, because no field is
        /// set before Execute.
        /// </summary>
        public static void EXECUTE() {
            InAppPurchaseAppleRes inst = Instance();
            inst.Execute();
        }

        public static InAppPurchaseAppleRes Instance() {
            InAppPurchaseAppleRes inst = Singleton<SimplePool<InAppPurchaseAppleRes>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(InAppPurchaseAppleRes), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(InAppPurchaseAppleRes), handler);
        }
            
    }
    /// <summary>
    /// Request for a store purchase carrying product id, token and order number; Init sets its type
    /// to 601, and its paired response uses 602.
    /// </summary>
    public class InAppPurchaseGoogleReq : IEvent {
        public long type = 0;
        public string userid;
        public long sessionid = 0;
        public long context = 0;
        public string productid;
        public string token;
        /// <summary>
        /// Three string fields that are all reset to empty by Init; none are validated here.
        /// </summary>
        public string orderno;
        
        public InAppPurchaseGoogleReq() {}

        /// <summary>
        /// Resets userid, productid, token and orderno to empty and the numeric ids to zero, so a
        /// pooled request always starts blank.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<InAppPurchaseGoogleReq>>.Inst.limit = 0;
            this.type = 601L;
            this.userid = string.Empty;
            this.sessionid = 0L;
            this.context = 0L;
            this.productid = string.Empty;
            this.token = string.Empty;
            this.orderno = string.Empty;
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// After this returns, token and orderno have been cleared on this object, so a reference
        /// kept past Notify sees empty strings.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<InAppPurchaseGoogleReq>>.Inst.Release(this);
        }
        
        /// <summary>
        /// Dispatches a request with every string empty, since nothing is filled between Instance
        /// and Execute.
        /// </summary>
        public static void EXECUTE() {
            InAppPurchaseGoogleReq inst = Instance();
            inst.Execute();
        }

        public static InAppPurchaseGoogleReq Instance() {
            InAppPurchaseGoogleReq inst = Singleton<SimplePool<InAppPurchaseGoogleReq>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(InAppPurchaseGoogleReq), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(InAppPurchaseGoogleReq), handler);
        }
            
    }

    /// <summary>
    /// Response for the 601 request, with type 602; it has the same fields as the Apple response
    /// class but its own pool and its own handler key.
    /// </summary>
    public class InAppPurchaseGoogleRes : IEvent {
        public long type = 0;
        public long errorcode = 0;
        public long context = 0;
        public string result;
        public string productid;
        public long cash = 0;
        public long totalcash = 0;
        
        public InAppPurchaseGoogleRes() {}

        /// <summary>
        /// Resets result, productid and both cash values. Because the pool is separate from the
        /// Apple response pool, the two never share objects.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<InAppPurchaseGoogleRes>>.Inst.limit = 0;
            this.type = 602L;
            this.errorcode = 0L;
            this.context = 0L;
            this.result = string.Empty;
            this.productid = string.Empty;
            this.cash = 0L;
            this.totalcash = 0L;
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// Values are visible only during Notify; Dispose then clears this same object before
        /// Release.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<InAppPurchaseGoogleRes>>.Inst.Release(this);
        }
        
        /// <summary>
        /// Yields a response with zero cash and totalcash and an empty result.
        /// </summary>
        public static void EXECUTE() {
            InAppPurchaseGoogleRes inst = Instance();
            inst.Execute();
        }

        public static InAppPurchaseGoogleRes Instance() {
            InAppPurchaseGoogleRes inst = Singleton<SimplePool<InAppPurchaseGoogleRes>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        /// <summary>
        /// Keyed on InAppPurchaseGoogleRes, so handlers registered for the Apple response do not
        /// receive this class.
        /// </summary>
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(InAppPurchaseGoogleRes), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(InAppPurchaseGoogleRes), handler);
        }
            
    }
    /// <summary>
    /// Request with only the common user, session and context fields; type 171, paired with
    /// ListCarRes at 172.
    /// </summary>
    public class ListCarReq : IEvent {
        public long type = 0;
        public string userid;
        public long sessionid = 0;
        public long context = 0;
        
        public ListCarReq() {}

        /// <summary>
        /// Four fields to reset; the request has no payload beyond identity and context.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListCarReq>>.Inst.limit = 0;
            this.type = 171L;
            this.userid = string.Empty;
            this.sessionid = 0L;
            this.context = 0L;
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// Notify sees userid, sessionid and context as assigned; all three are cleared right
        /// after.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListCarReq>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListCarReq inst = Instance();
            inst.Execute();
        }

        /// <summary>
        /// The returned request has type 171 and blank identity fields until the caller fills them.
        /// </summary>
        public static ListCarReq Instance() {
            ListCarReq inst = Singleton<SimplePool<ListCarReq>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListCarReq), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListCarReq), handler);
        }
            
    }

    /// <summary>
    /// Response holding a list of Car records; the list object itself is created once and only
    /// cleared on reset, never replaced.
    /// </summary>
    public class ListCarRes : IEvent {
        public long type = 0;
        public long errorcode = 0;
        public long context = 0;
        /// <summary>
        /// Stays the same List instance across pool reuse; Init empties it with Clear, so a handler
        /// that keeps this reference after Notify will find it empty.
        /// </summary>
        public List<Car> car = new List<Car>();
        
        public ListCarRes() {}

        /// <summary>
        /// Clear removes the entries without calling their Init; each later fill starts from an
        /// empty list with whatever Car objects the filler adds.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListCarRes>>.Inst.limit = 0;
            this.type = 172L;
            this.errorcode = 0L;
            this.context = 0L;
            this.car.Clear();
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// Entries added to car are dropped by the Dispose call here; copy them out during Notify
        /// if they are needed later.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListCarRes>>.Inst.Release(this);
        }
        
        /// <summary>
        /// Produces a response with an empty car list and errorcode 0.
        /// </summary>
        public static void EXECUTE() {
            ListCarRes inst = Instance();
            inst.Execute();
        }

        public static ListCarRes Instance() {
            ListCarRes inst = Singleton<SimplePool<ListCarRes>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListCarRes), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListCarRes), handler);
        }
            
        /// <summary>
        /// Element record for the car list; new leaves id null until Init is called on it, so code
        /// that fills the list decides whether ids are null or empty.
        /// </summary>
        public class Car {
            public long gid = 0;
            public string id;
            public long level = 0;

            public Car() {}

            /// <summary>
            /// Only runs when called explicitly; the outer Init clears the list without calling it.
            /// </summary>
            public void Init() {
                this.gid = 0L;
                this.id = string.Empty;
                this.level = 0L;
            }
        }
    }
    /// <summary>
    /// Request with the common identity fields only; type 161, paired with ListCharacterRes at 162.
    /// </summary>
    public class ListCharacterReq : IEvent {
        public long type = 0;
        public string userid;
        public long sessionid = 0;
        public long context = 0;
        
        public ListCharacterReq() {}

        /// <summary>
        /// Resets userid to empty and both numeric ids to zero.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListCharacterReq>>.Inst.limit = 0;
            this.type = 161L;
            this.userid = string.Empty;
            this.sessionid = 0L;
            this.context = 0L;
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// Fields are cleared on this object as soon as Notify returns.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListCharacterReq>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListCharacterReq inst = Instance();
            inst.Execute();
        }

        public static ListCharacterReq Instance() {
            ListCharacterReq inst = Singleton<SimplePool<ListCharacterReq>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListCharacterReq), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListCharacterReq), handler);
        }
            
    }

    /// <summary>
    /// Response holding a list of Character records, each with an id, level and exp.
    /// </summary>
    public class ListCharacterRes : IEvent {
        public long type = 0;
        public long errorcode = 0;
        public long context = 0;
        /// <summary>
        /// Same reuse rule as other list responses here: the list instance persists, and Init only
        /// clears it.
        /// </summary>
        public List<Character> character = new List<Character>();
        
        public ListCharacterRes() {}

        /// <summary>
        /// Empties character and zeroes the header fields; an empty list after reset is the
        /// expected starting state for the filler.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListCharacterRes>>.Inst.limit = 0;
            this.type = 162L;
            this.errorcode = 0L;
            this.context = 0L;
            this.character.Clear();
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// Any Character entries referenced after this call have already been removed from the list
        /// by Dispose.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListCharacterRes>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListCharacterRes inst = Instance();
            inst.Execute();
        }

        public static ListCharacterRes Instance() {
            ListCharacterRes inst = Singleton<SimplePool<ListCharacterRes>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListCharacterRes), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListCharacterRes), handler);
        }
            
        /// <summary>
        /// Element record; its id is null after new and empty only after its own Init.
        /// </summary>
        public class Character {
            public string id;
            public long level = 0;
            public long exp = 0;

            public Character() {}

            public void Init() {
                this.id = string.Empty;
                this.level = 0L;
                this.exp = 0L;
            }
        }
    }
    /// <summary>
    /// Request with only the common identity fields; type 251, paired with ListDailyMissionRes at
    /// 252.
    /// </summary>
    public class ListDailyMissionReq : IEvent {
        public long type = 0;
        public string userid;
        public long sessionid = 0;
        public long context = 0;
        
        public ListDailyMissionReq() {}

        /// <summary>
        /// Resets the same four fields as the other identity-only requests, under this class's own
        /// pool.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListDailyMissionReq>>.Inst.limit = 0;
            this.type = 251L;
            this.userid = string.Empty;
            this.sessionid = 0L;
            this.context = 0L;
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// Same order: Notify with filled fields, then reset, then release to the
        /// ListDailyMissionReq pool.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListDailyMissionReq>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListDailyMissionReq inst = Instance();
            inst.Execute();
        }

        public static ListDailyMissionReq Instance() {
            ListDailyMissionReq inst = Singleton<SimplePool<ListDailyMissionReq>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListDailyMissionReq), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListDailyMissionReq), handler);
        }
            
    }

    /// <summary>
    /// Response holding a list of Missions records, each with a day id, mission id, end time and a
    /// current and end value.
    /// </summary>
    public class ListDailyMissionRes : IEvent {
        public long type = 0;
        public long errorcode = 0;
        public long context = 0;
        /// <summary>
        /// Persistent list cleared by Init; the nested Missions type here is separate from the one
        /// inside ListMainMissionRes despite the shared name.
        /// </summary>
        public List<Missions> missions = new List<Missions>();
        
        public ListDailyMissionRes() {}

        /// <summary>
        /// Clears missions and zeroes errorcode and context so no previous day's entries survive
        /// reuse.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListDailyMissionRes>>.Inst.limit = 0;
            this.type = 252L;
            this.errorcode = 0L;
            this.context = 0L;
            this.missions.Clear();
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// List entries exist only for the duration of Notify; Dispose clears the list before
        /// release.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListDailyMissionRes>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListDailyMissionRes inst = Instance();
            inst.Execute();
        }

        public static ListDailyMissionRes Instance() {
            ListDailyMissionRes inst = Singleton<SimplePool<ListDailyMissionRes>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListDailyMissionRes), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListDailyMissionRes), handler);
        }
            
        /// <summary>
        /// Refer to this type as ListDailyMissionRes.Missions; the unqualified name also matches
        /// the main-mission record, which has different fields.
        /// </summary>
        public class Missions {
            public long dayid = 0;
            public string missionid;
            public long endtime = 0;
            public long curvalue = 0;
            public long endvalue = 0;

            public Missions() {}

            /// <summary>
            /// Zeroes both curvalue and endvalue, so an element reset this way holds 0 for both.
            /// </summary>
            public void Init() {
                this.dayid = 0L;
                this.missionid = string.Empty;
                this.endtime = 0L;
                this.curvalue = 0L;
                this.endvalue = 0L;
            }
        }
    }
    /// <summary>
    /// Request with the common identity fields only; type 217, paired with ListEventStageRes at
    /// 218.
    /// </summary>
    public class ListEventStageReq : IEvent {
        public long type = 0;
        public string userid;
        public long sessionid = 0;
        public long context = 0;
        
        public ListEventStageReq() {}

        /// <summary>
        /// Resets the four common fields for reuse.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListEventStageReq>>.Inst.limit = 0;
            this.type = 217L;
            this.userid = string.Empty;
            this.sessionid = 0L;
            this.context = 0L;
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// Fields are readable during Notify and cleared on this object afterwards.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListEventStageReq>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListEventStageReq inst = Instance();
            inst.Execute();
        }

        public static ListEventStageReq Instance() {
            ListEventStageReq inst = Singleton<SimplePool<ListEventStageReq>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListEventStageReq), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListEventStageReq), handler);
        }
            
    }

    /// <summary>
    /// Response carrying a list of Stage records, the widest element type in this file with
    /// seventeen fields.
    /// </summary>
    public class ListEventStageRes : IEvent {
        public long type = 0;
        public long errorcode = 0;
        public long context = 0;
        /// <summary>
        /// Persistent list; only its contents change between uses.
        /// </summary>
        public List<Stage> stage = new List<Stage>();
        
        public ListEventStageRes() {}

        /// <summary>
        /// Clears stage without resetting its elements; callers filling it must set every Stage
        /// field they need on each element they add.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListEventStageRes>>.Inst.limit = 0;
            this.type = 218L;
            this.errorcode = 0L;
            this.context = 0L;
            this.stage.Clear();
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// Stage entries are removed by Dispose right after Notify, so handlers must copy any they
        /// keep.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListEventStageRes>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListEventStageRes inst = Instance();
            inst.Execute();
        }

        public static ListEventStageRes Instance() {
            ListEventStageRes inst = Singleton<SimplePool<ListEventStageRes>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListEventStageRes), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListEventStageRes), handler);
        }
            
        /// <summary>
        /// Element record whose seven string fields are null after new until its Init runs.
        /// </summary>
        public class Stage {
            public string id;
            public string nation_id;
            public string nation_name;
            public long difficulty = 0;
            public long eventstage = 0;
            public long stamina = 0;
            public long support = 0;
            public string req_clear_id;
            public string quest_id;
            public long startdate = 0;
            public long enddate = 0;
            public long rewardtype = 0;
            public string itemparam;
            public long state = 0;
            public long nation_state = 0;
            public string param;
            public long cdate = 0;

            public Stage() {}

            /// <summary>
            /// Sets all seven strings to empty and all ten numbers to zero, so calling it on a new
            /// Stage gives a fully defined element.
            /// </summary>
            public void Init() {
                this.id = string.Empty;
                this.nation_id = string.Empty;
                this.nation_name = string.Empty;
                this.difficulty = 0L;
                this.eventstage = 0L;
                this.stamina = 0L;
                this.support = 0L;
                this.req_clear_id = string.Empty;
                this.quest_id = string.Empty;
                this.startdate = 0L;
                this.enddate = 0L;
                this.rewardtype = 0L;
                this.itemparam = string.Empty;
                this.state = 0L;
                this.nation_state = 0L;
                this.param = string.Empty;
                this.cdate = 0L;
            }
        }
    }
    /// <summary>
    /// Request with the common identity fields only; type 155, paired with ListFriendRes at 156.
    /// </summary>
    public class ListFriendReq : IEvent {
        public long type = 0;
        public string userid;
        public long sessionid = 0;
        public long context = 0;
        
        public ListFriendReq() {}

        /// <summary>
        /// Resets userid to empty and the numeric ids to zero.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListFriendReq>>.Inst.limit = 0;
            this.type = 155L;
            this.userid = string.Empty;
            this.sessionid = 0L;
            this.context = 0L;
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// Same Notify, Dispose, Release order as every other class in this file.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListFriendReq>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListFriendReq inst = Instance();
            inst.Execute();
        }

        public static ListFriendReq Instance() {
            ListFriendReq inst = Singleton<SimplePool<ListFriendReq>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListFriendReq), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListFriendReq), handler);
        }
            
    }

    /// <summary>
    /// Response holding a list of Friend records with ids, names, dates, character data and an
    /// external account id string.
    /// </summary>
    public class ListFriendRes : IEvent {
        public long type = 0;
        public long errorcode = 0;
        public long context = 0;
        /// <summary>
        /// Persistent list; Init clears it and leaves the list object in place.
        /// </summary>
        public List<Friend> friend = new List<Friend>();
        
        public ListFriendRes() {}

        /// <summary>
        /// Empties friend and resets the header so a reused response starts with no entries.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListFriendRes>>.Inst.limit = 0;
            this.type = 156L;
            this.errorcode = 0L;
            this.context = 0L;
            this.friend.Clear();
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// A handler reading friend must finish before Notify returns, because Dispose then clears
        /// the list.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListFriendRes>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListFriendRes inst = Instance();
            inst.Execute();
        }

        public static ListFriendRes Instance() {
            ListFriendRes inst = Singleton<SimplePool<ListFriendRes>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListFriendRes), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListFriendRes), handler);
        }
            
        /// <summary>
        /// Element record; the field names mix casing, such as FriendUserNo and LastDate beside
        /// lowercase names, so match them exactly when filling.
        /// </summary>
        public class Friend {
            public long FriendUserNo = 0;
            public long state = 0;
            public string nickname;
            public string memo;
            public long CreateDate = 0;
            public long staminadate = 0;
            public long helpdate = 0;
            public string charid;
            public long charlevel = 0;
            public long LastDate = 0;
            public string facebookid;

            public Friend() {}

            /// <summary>
            /// Resets all eleven fields; its four strings become empty rather than null.
            /// </summary>
            public void Init() {
                this.FriendUserNo = 0L;
                this.state = 0L;
                this.nickname = string.Empty;
                this.memo = string.Empty;
                this.CreateDate = 0L;
                this.staminadate = 0L;
                this.helpdate = 0L;
                this.charid = string.Empty;
                this.charlevel = 0L;
                this.LastDate = 0L;
                this.facebookid = string.Empty;
            }
        }
    }
    /// <summary>
    /// Request with only the common identity fields; type 339, paired with ListGuildMemberRes at
    /// 340.
    /// </summary>
    public class ListGuildMemberReq : IEvent {
        public long type = 0;
        public string userid;
        public long sessionid = 0;
        public long context = 0;
        
        public ListGuildMemberReq() {}

        /// <summary>
        /// Resets the four common fields for reuse.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListGuildMemberReq>>.Inst.limit = 0;
            this.type = 339L;
            this.userid = string.Empty;
            this.sessionid = 0L;
            this.context = 0L;
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// Clears this object right after Notify and releases it to the ListGuildMemberReq pool.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListGuildMemberReq>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListGuildMemberReq inst = Instance();
            inst.Execute();
        }

        public static ListGuildMemberReq Instance() {
            ListGuildMemberReq inst = Singleton<SimplePool<ListGuildMemberReq>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListGuildMemberReq), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListGuildMemberReq), handler);
        }
            
    }

    /// <summary>
    /// Response holding a list of Guildmembers records; the element has the same fields as
    /// GrantGuildMemberPositionRes.Guildmember but is a separate type, so one cannot be assigned to
    /// the other.
    /// </summary>
    public class ListGuildMemberRes : IEvent {
        public long type = 0;
        public long errorcode = 0;
        public long context = 0;
        /// <summary>
        /// Persistent list cleared by Init rather than reallocated.
        /// </summary>
        public List<Guildmembers> guildmembers = new List<Guildmembers>();
        
        public ListGuildMemberRes() {}

        /// <summary>
        /// Clears guildmembers and zeroes errorcode and context before reuse.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListGuildMemberRes>>.Inst.limit = 0;
            this.type = 340L;
            this.errorcode = 0L;
            this.context = 0L;
            this.guildmembers.Clear();
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// Entries are cleared from the list by Dispose as soon as Notify returns.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListGuildMemberRes>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListGuildMemberRes inst = Instance();
            inst.Execute();
        }

        public static ListGuildMemberRes Instance() {
            ListGuildMemberRes inst = Singleton<SimplePool<ListGuildMemberRes>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListGuildMemberRes), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListGuildMemberRes), handler);
        }
            
        /// <summary>
        /// Element record with null strings after new until its Init is called.
        /// </summary>
        public class Guildmembers {
            public long UserNo = 0;
            public long guildid = 0;
            public long state = 0;
            public long cdate = 0;
            public long lastdate = 0;
            public string nickname;
            public string charid;
            public long charlevel = 0;

            public Guildmembers() {}

            public void Init() {
                this.UserNo = 0L;
                this.guildid = 0L;
                this.state = 0L;
                this.cdate = 0L;
                this.lastdate = 0L;
                this.nickname = string.Empty;
                this.charid = string.Empty;
                this.charlevel = 0L;
            }
        }
    }
    /// <summary>
    /// Unlike the other list requests, this one also carries a missionid string, which Init resets
    /// to empty; type 253, paired with ListMainMissionRes at 254.
    /// </summary>
    public class ListMainMissionReq : IEvent {
        public long type = 0;
        public string userid;
        public long sessionid = 0;
        public long context = 0;
        public string missionid;
        
        public ListMainMissionReq() {}

        /// <summary>
        /// Resets five fields, including missionid, so a reused request does not carry over the
        /// previous mission filter.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListMainMissionReq>>.Inst.limit = 0;
            this.type = 253L;
            this.userid = string.Empty;
            this.sessionid = 0L;
            this.context = 0L;
            this.missionid = string.Empty;
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// missionid is cleared along with the other fields right after Notify.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListMainMissionReq>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListMainMissionReq inst = Instance();
            inst.Execute();
        }

        public static ListMainMissionReq Instance() {
            ListMainMissionReq inst = Singleton<SimplePool<ListMainMissionReq>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListMainMissionReq), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListMainMissionReq), handler);
        }
            
    }

    /// <summary>
    /// Response with an extra updatedonly flag field beside a list of Missions records that carry a
    /// rewarded value.
    /// </summary>
    public class ListMainMissionRes : IEvent {
        public long type = 0;
        public long errorcode = 0;
        public long context = 0;
        /// <summary>
        /// A long that Init resets to 0; nothing here limits it to 0 or 1.
        /// </summary>
        public long updatedonly = 0;
        public List<Missions> missions = new List<Missions>();
        
        public ListMainMissionRes() {}

        /// <summary>
        /// Zeroes updatedonly and clears missions, so a reused response defaults to 0 for that
        /// flag.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListMainMissionRes>>.Inst.limit = 0;
            this.type = 254L;
            this.errorcode = 0L;
            this.context = 0L;
            this.updatedonly = 0L;
            this.missions.Clear();
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// List and flag are valid only during Notify; Dispose then clears both.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListMainMissionRes>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListMainMissionRes inst = Instance();
            inst.Execute();
        }

        public static ListMainMissionRes Instance() {
            ListMainMissionRes inst = Singleton<SimplePool<ListMainMissionRes>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListMainMissionRes), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListMainMissionRes), handler);
        }
            
        /// <summary>
        /// Refer to this type as ListMainMissionRes.Missions; it has a rewarded field and lacks the
        /// dayid and endtime fields of the daily-mission record.
        /// </summary>
        public class Missions {
            public string missionid;
            public long curvalue = 0;
            public long endvalue = 0;
            public long rewarded = 0;

            public Missions() {}

            /// <summary>
            /// Resets all four fields; missionid becomes empty rather than null.
            /// </summary>
            public void Init() {
                this.missionid = string.Empty;
                this.curvalue = 0L;
                this.endvalue = 0L;
                this.rewarded = 0L;
            }
        }
    }
    /// <summary>
    /// Request with the common identity fields only; type 233, paired with ListMessageboxRes at
    /// 234.
    /// </summary>
    public class ListMessageboxReq : IEvent {
        public long type = 0;
        public string userid;
        public long sessionid = 0;
        public long context = 0;
        
        public ListMessageboxReq() {}

        /// <summary>
        /// Resets the four common fields for reuse.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListMessageboxReq>>.Inst.limit = 0;
            this.type = 233L;
            this.userid = string.Empty;
            this.sessionid = 0L;
            this.context = 0L;
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// Same order as the other classes: Notify, then Dispose, then Release.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListMessageboxReq>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListMessageboxReq inst = Instance();
            inst.Execute();
        }

        public static ListMessageboxReq Instance() {
            ListMessageboxReq inst = Singleton<SimplePool<ListMessageboxReq>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListMessageboxReq), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListMessageboxReq), handler);
        }
            
    }

    /// <summary>
    /// Response holding a list of Msg records, each with ids, type and state codes, sender data,
    /// text and an item parameter string.
    /// </summary>
    public class ListMessageboxRes : IEvent {
        public long type = 0;
        public long errorcode = 0;
        public long context = 0;
        /// <summary>
        /// Persistent list; Init clears it and keeps the same list object.
        /// </summary>
        public List<Msg> msg = new List<Msg>();
        
        public ListMessageboxRes() {}

        /// <summary>
        /// Clears msg and zeroes the header fields so old messages never appear in a reused
        /// response.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListMessageboxRes>>.Inst.limit = 0;
            this.type = 234L;
            this.errorcode = 0L;
            this.context = 0L;
            this.msg.Clear();
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// A handler that needs message text later must copy it during Notify, because Dispose
        /// empties the list.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListMessageboxRes>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListMessageboxRes inst = Instance();
            inst.Execute();
        }

        public static ListMessageboxRes Instance() {
            ListMessageboxRes inst = Singleton<SimplePool<ListMessageboxRes>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListMessageboxRes), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListMessageboxRes), handler);
        }
            
        /// <summary>
        /// Element record; msgtype and msgstate are plain longs with no range checked here.
        /// </summary>
        public class Msg {
            public long gid = 0;
            public long msgtype = 0;
            public long msgstate = 0;
            public long senderuserno = 0;
            public string sendername;
            public string senderchar;
            public string msgtext;
            public string itemparam;
            public long cdate = 0;

            public Msg() {}

            /// <summary>
            /// Resets all nine fields; its four strings become empty rather than null.
            /// </summary>
            public void Init() {
                this.gid = 0L;
                this.msgtype = 0L;
                this.msgstate = 0L;
                this.senderuserno = 0L;
                this.sendername = string.Empty;
                this.senderchar = string.Empty;
                this.msgtext = string.Empty;
                this.itemparam = string.Empty;
                this.cdate = 0L;
            }
        }
    }
    /// <summary>
    /// Request with the common identity fields only; type 211. No matching response class appears
    /// in this file.
    /// </summary>
    public class ListStageReq : IEvent {
        public long type = 0;
        public string userid;
        public long sessionid = 0;
        public long context = 0;
        
        public ListStageReq() {}

        /// <summary>
        /// Resets userid to empty and the numeric ids to zero.
        /// </summary>
        public override void Init() {
            Singleton<SimplePool<ListStageReq>>.Inst.limit = 0;
            this.type = 211L;
            this.userid = string.Empty;
            this.sessionid = 0L;
            this.context = 0L;
        }

        public override void Dispose() {
            this.Init();
        }

        /// <summary>
        /// Clears this object and returns it to the ListStageReq pool once Notify returns.
        /// </summary>
        public override void Execute() {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ListStageReq>>.Inst.Release(this);
        }
        
        public static void EXECUTE() {
            ListStageReq inst = Instance();
            inst.Execute();
        }

        /// <summary>
        /// Returns a request with type 211 and blank identity fields, ready to be filled before
        /// Execute.
        /// </summary>
        public static ListStageReq Instance() {
            ListStageReq inst = Singleton<SimplePool<ListStageReq>>.Inst.Create();
            inst.Init();
            return inst;
        }
        
        public static void Register(EventManager.IHandler handler) {
            Singleton<EventManager>.Inst.Register(typeof(ListStageReq), handler);
        }

        public static void Unregister(EventManager.IHandler handler) {
                Singleton<EventManager>.Inst.Unregister(typeof(ListStageReq), handler);
        }
            
    }
}
