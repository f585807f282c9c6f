/*
 * Maps numeric packet ids to their JSON schema and to the packet class resolved from a name, so
 * that received packets can be turned into typed objects. Register fills both maps. Get and
 * GetType look an id up and assert when it is missing.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Schema;
using UnityEngine;

namespace RALNEZO.Network.PacketSchema
{
    public class Pool : Singleton<Pool>
    {
        Dictionary<int, JsonSchema> schemas = new Dictionary<int, JsonSchema>();
        Dictionary<int, System.Type> types = new Dictionary<int, System.Type>();
        
        //--------------------------------------
        public Pool() { }

        //--------------------------------------
        public bool IsEmpty { get { return 0 == schemas.Count; } }

        //--------------------------------------
        public void Register(string name, int id, JsonSchema schema)
        {
            // Dictionary.Add throws on a repeated id. The catch logs the error and returns before
            // the type map is touched, so the first registration for an id is kept in both maps.
            try {
                schemas.Add(id, schema);
            } catch( System.Exception e ) {
                Debug.LogError( id + " is already exist. - " + schema.ToString());
                Debug.LogError(e.ToString());
                return;
            }
            // The type is looked up by name under the "RALNEZO." namespace; if no such type exists,
            // null is stored and later deserialization of that id has no target type.
            System.Type type = System.Type.GetType("RALNEZO." + name);
            types.Add(id, type);    
        }

        //--------------------------------------
        public JsonSchema Get(int packetType)
        {
            JsonSchema schema = null;
            // On a miss the assert fires and null is returned.
            if (false == schemas.TryGetValue(packetType, out schema))
                Evaluation.ASSERT(false, "[DC] cannot find packet-schema \"" + packetType + "\".");
            return schema;
        }

        public System.Type GetType(int packetType)
        {
            System.Type type;
            if(false == types.TryGetValue(packetType, out type))
                Evaluation.ASSERT(false , "[DC] cannot find packet-type \"" + packetType + "\".");
            return type;
        }
    }
}
