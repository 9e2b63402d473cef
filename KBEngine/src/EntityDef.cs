/*
 * Builds a process-wide registry, held entirely in static dictionaries, that links data-type names
 * and numeric ids to handler objects. It also links entity module names and ids to ScriptModule
 * definitions with their properties and methods. init fills the registry in three fixed stages:
 * base handlers by name, then aliases and composite types with their ids followed by a bind pass,
 * then the Account, Obstacle and Horse modules, whose method signatures are built by looking up
 * handlers by id. Each stage reads tables the stage before it filled, so the order cannot change.
 * reset empties all six tables and runs init again.
 */
namespace KBEngine
{
  using UnityEngine;
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Nothing here needs an instance: every table and method is static, so all code in the process
  /// shares one registry. Any change to a table is seen by every reader.
  /// </summary>
  public class EntityDef
  {
    /// <summary>
    /// Name-to-id table, filled only by initDefTypes. Several names share an id: PYTHON, PY_DICT,
    /// PY_TUPLE, PY_LIST and ENTITYCALL all map to 10. Some base names get no id. For example,
    /// datatype2id["SPACE_ID"] is 4, but there is no "UINT32" key, even though both names point to
    /// one handler.
    /// </summary>
    public static Dictionary<string, ushort> datatype2id = new Dictionary<string, ushort>();
    /// <summary>
    /// Name-to-handler table. An alias and its base name hold the same object, e.g.
    /// datatypes["STATE"] and datatypes["UINT8"]. A value may be null when an alias's base lookup
    /// found nothing.
    /// </summary>
    public static Dictionary<string, DATATYPE_BASE> datatypes = new Dictionary<string, DATATYPE_BASE>();
    /// <summary>
    /// Id-to-handler table used when building method argument lists. It mirrors datatype2id only
    /// where an id has a single name. Id 10 is written five times and keeps the last value written.
    /// </summary>
    public static Dictionary<UInt16, DATATYPE_BASE> id2datatypes = new Dictionary<UInt16, DATATYPE_BASE>();
    /// <summary>
    /// Emptied by clear; none of the three init stages add entries to it.
    /// </summary>
    public static Dictionary<string, int> entityclass = new Dictionary<string, int>();
    /// <summary>
    /// Module name to ScriptModule. Each module object is also reachable through idmoduledefs, so
    /// both tables hold the same instances.
    /// </summary>
    public static Dictionary<string, ScriptModule> moduledefs = new Dictionary<string, ScriptModule>();
    /// <summary>
    /// Module id to ScriptModule: 1 for Account, 2 for Obstacle, 3 for Horse. These ids are written
    /// by hand in initScriptModules, not derived from registration order.
    /// </summary>
    public static Dictionary<UInt16, ScriptModule> idmoduledefs = new Dictionary<UInt16, ScriptModule>();

    /// <summary>
    /// Empty; creating an EntityDef has no effect on the shared static tables.
    /// </summary>
    public EntityDef()
    {
    }

    /// <summary>
    /// Always returns true. Failures surface as exceptions instead, such as KeyNotFoundException if
    /// a signature names an id that initDefTypes did not register. Calling it again without clear
    /// does not throw on duplicates, because every write uses indexer assignment. It does replace
    /// the handler and module objects with new instances, so references taken before the call go
    /// stale.
    /// </summary>
    public static bool init()
    {
      // Must come first: initDefTypes looks up base names such as UINT8 and UINT64 here, and a
      // missing one would leave its alias mapped to null.
      initDataTypes();
      // Must precede module setup, because every method argument list indexes id2datatypes
      // directly. It also runs bind, so composite handlers are bound before any module references
      // them.
      initDefTypes();
      // Last stage; it only reads the type tables and fills moduledefs and idmoduledefs.
      initScriptModules();
      return true;
    }

    /// <summary>
    /// Returns whatever init returns, which is always true in this code.
    /// </summary>
    public static bool reset()
    {
      // Clearing first drops every alias, id and module, so names absent from the next init do not
      // linger from the previous one.
      clear();
      return init();
    }

    /// <summary>
    /// Empties all six tables in place. The dictionary objects themselves remain, so other code
    /// holding a reference to one sees it empty until init refills it.
    /// </summary>
    public static void clear()
    {
      datatype2id.Clear();
      datatypes.Clear();
      id2datatypes.Clear();
      entityclass.Clear();
      moduledefs.Clear();
      idmoduledefs.Clear();
    }

    // 数据类型
    public static void initDataTypes()
    {
      // Registers one fresh handler per base type name. No ids are assigned here, so id2datatypes
      // and datatype2id stay empty until initDefTypes runs. Because indexer assignment is used, a
      // second call replaces each handler with a new object instead of throwing.
      datatypes["UINT8"] = new DATATYPE_UINT8();
      datatypes["UINT16"] = new DATATYPE_UINT16();
      datatypes["UINT32"] = new DATATYPE_UINT32();
      datatypes["UINT64"] = new DATATYPE_UINT64();
      datatypes["INT8"] = new DATATYPE_INT8();
      datatypes["INT16"] = new DATATYPE_INT16();
      datatypes["INT32"] = new DATATYPE_INT32();
      datatypes["INT64"] = new DATATYPE_INT64();
      datatypes["FLOAT"] = new DATATYPE_FLOAT();
      datatypes["DOUBLE"] = new DATATYPE_DOUBLE();
      datatypes["STRING"] = new DATATYPE_STRING();
      datatypes["VECTOR2"] = new DATATYPE_VECTOR2();
      datatypes["VECTOR3"] = new DATATYPE_VECTOR3();
      datatypes["VECTOR4"] = new DATATYPE_VECTOR4();
      // PYTHON is the only base entry among the PY names. PY_DICT, PY_TUPLE and PY_LIST are never
      // added here, and that determines what initDefTypes finds when it looks them up.
      datatypes["PYTHON"] = new DATATYPE_PYTHON();
      datatypes["UNICODE"] = new DATATYPE_UNICODE();
      datatypes["ENTITYCALL"] = new DATATYPE_ENTITYCALL();
      datatypes["BLOB"] = new DATATYPE_BLOB();
    }

    /// <summary>
    /// Gives each type name its numeric id and handler. Simple aliases reuse a handler created by
    /// initDataTypes; composite types get a newly created handler. Blocks run in the order of the
    /// table comment, not by id, which does not matter because every table is a dictionary. One
    /// bind pass runs at the end, after every name exists.
    /// </summary>
    public static void initDefTypes()
    {
      // 2 : STATE
      // 3 : UINT16
      // 5 : UUID
      // 4 : SPACE_ID
      // 6 : INT8
      // 7 : INT16
      // 8 : ENTITY_ID
      // 9 : INT64
      // 1 : STRING
      // 12 : HORSE_ID
      // 13 : FLOAT
      // 14 : DOUBLE
      // 10 : PYTHON
      // 10 : PY_DICT
      // 10 : PY_TUPLE
      // 10 : PY_LIST
      // 10 : ENTITYCALL
      // 11 : BLOB
      // 15 : VECTOR2
      // 16 : VECTOR3
      // 17 : VECTOR4
      // 22 : HORSE_DATA
      // 23 : HORSE_INFOS
      // 24 : HORESR_INFOS_LIST
      // 26 : PUBLISH_HORSE_INFO
      // 27 : LIST_PUBLISH_HORSE_INFO
      // 29 : PROCREATE_HORSE_INFO
      // 30 : LIST_PROCREATE_HORSE_INFO
      // 32 : PARENT_HORSE_INFO
      // 33 : LIST_PARENT_HORSE_INFO
      // 34 : COMMIT_HORSE_INFO
      // 35 : PROPERTY_DATA
      // 36 : MESSAGE_NOTIFY_INFO
      // 37 : LIST_MESSAGE_NOTIFY_INFO
      // 39 : TASK_INFO
      // 40 : LIST_TASK_INFO
      // 42 : HORSE_SUB_INFO
      // 43 : LIST_HORSE_SUB_INFO
      // 45 : ORDER_INFO
      // 46 : HORSE_RANGE_INFOS
      // 47 : LIST_HORSE_RANGE_INFOS
      // 49 : NEW_PROCREATE_INFO
      // 50 : HORSE_HOME_INFO
      // 51 : LIST_HORSE_HOME_INFO
      // 53 : AnonymousArray_53
      // 54 : AnonymousArray_54
      // 55 : AnonymousArray_55
      // 56 : AnonymousArray_56
      // 57 : AnonymousArray_57
      // 58 : AnonymousArray_58

      DATATYPE_BASE alias = null;

      // STATE
      datatypes.TryGetValue("UINT8", out alias);
      // Alias pattern: TryGetValue fetches the UINT8 handler into alias, and the same object is
      // stored under STATE. Then id 2 and the name are linked. Afterwards datatypes["STATE"],
      // datatypes["UINT8"] and id2datatypes[2] all refer to one instance. Had the base name been
      // absent, TryGetValue would have set alias to null, and that null would be stored.
      datatypes["STATE"] = alias;
      // Reads back through datatypes rather than using alias directly; both are the same reference
      // at this point.
      id2datatypes[2] = datatypes["STATE"];
      datatype2id["STATE"] = 2;
      // UINT16
      datatypes.TryGetValue("UINT16", out alias);
      // Name and base are identical here, so the datatypes write puts back the object the entry
      // already held; only the id 3 link is new.
      datatypes["UINT16"] = alias;
      id2datatypes[3] = datatypes["UINT16"];
      datatype2id["UINT16"] = 3;
      // UUID
      datatypes.TryGetValue("UINT64", out alias);
      // UUID borrows the UINT64 handler under id 5, which many single-argument methods below use.
      // UINT64 itself receives no id.
      datatypes["UUID"] = alias;
      id2datatypes[5] = datatypes["UUID"];
      datatype2id["UUID"] = 5;
      // SPACE_ID
      datatypes.TryGetValue("UINT32", out alias);
      // Registered after id 5, which does not affect lookups. SPACE_ID shares the UINT32 handler
      // and takes id 4, the second argument of several list-returning methods below.
      datatypes["SPACE_ID"] = alias;
      id2datatypes[4] = datatypes["SPACE_ID"];
      datatype2id["SPACE_ID"] = 4;
      // INT8
      datatypes.TryGetValue("INT8", out alias);
      datatypes["INT8"] = alias;
      id2datatypes[6] = datatypes["INT8"];
      datatype2id["INT8"] = 6;
      // INT16
      datatypes.TryGetValue("INT16", out alias);
      datatypes["INT16"] = alias;
      id2datatypes[7] = datatypes["INT16"];
      datatype2id["INT16"] = 7;
      // ENTITY_ID
      datatypes.TryGetValue("INT32", out alias);
      // ENTITY_ID reuses the INT32 handler under id 8; onServerCode and reqBuildBusinessHorse take
      // it as an argument.
      datatypes["ENTITY_ID"] = alias;
      id2datatypes[8] = datatypes["ENTITY_ID"];
      datatype2id["ENTITY_ID"] = 8;
      // INT64
      datatypes.TryGetValue("INT64", out alias);
      datatypes["INT64"] = alias;
      id2datatypes[9] = datatypes["INT64"];
      datatype2id["INT64"] = 9;
      // STRING
      datatypes.TryGetValue("STRING", out alias);
      datatypes["STRING"] = alias;
      // STRING keeps its own name and gets id 1, the lowest id in this table. No method signature
      // in this file uses id 1.
      id2datatypes[1] = datatypes["STRING"];
      datatype2id["STRING"] = 1;
      // HORSE_ID
      datatypes.TryGetValue("UNICODE", out alias);
      // HORSE_ID maps to the UNICODE handler, not to STRING. Id 12 appears in many signatures
      // below, for example as the single argument of reqModifyNickName.
      datatypes["HORSE_ID"] = alias;
      id2datatypes[12] = datatypes["HORSE_ID"];
      datatype2id["HORSE_ID"] = 12;
      // FLOAT
      datatypes.TryGetValue("FLOAT", out alias);
      datatypes["FLOAT"] = alias;
      id2datatypes[13] = datatypes["FLOAT"];
      datatype2id["FLOAT"] = 13;
      // DOUBLE
      datatypes.TryGetValue("DOUBLE", out alias);
      datatypes["DOUBLE"] = alias;
      id2datatypes[14] = datatypes["DOUBLE"];
      datatype2id["DOUBLE"] = 14;
      // PYTHON
      datatypes.TryGetValue("PYTHON", out alias);
      datatypes["PYTHON"] = alias;
      // First of five writes to id 10. The PY_DICT, PY_TUPLE, PY_LIST and ENTITYCALL blocks
      // overwrite this key later, so id2datatypes[10] does not end up pointing at the PYTHON
      // handler.
      id2datatypes[10] = datatypes["PYTHON"];
      datatype2id["PYTHON"] = 10;
      // PY_DICT
      datatypes.TryGetValue("PY_DICT", out alias);
      // PY_DICT was never registered by initDataTypes, so TryGetValue leaves alias null.
      // datatypes["PY_DICT"] therefore becomes null, and so does id2datatypes[10] until a later
      // block rewrites it. This null entry is why the bind loop checks for null.
      datatypes["PY_DICT"] = alias;
      id2datatypes[10] = datatypes["PY_DICT"];
      datatype2id["PY_DICT"] = 10;
      // PY_TUPLE
      datatypes.TryGetValue("PY_TUPLE", out alias);
      // Same outcome as PY_DICT: no base entry exists, so PY_TUPLE is stored as null and id 10 is
      // briefly null again.
      datatypes["PY_TUPLE"] = alias;
      id2datatypes[10] = datatypes["PY_TUPLE"];
      datatype2id["PY_TUPLE"] = 10;
      // PY_LIST
      datatypes.TryGetValue("PY_LIST", out alias);
      // PY_LIST repeats the pattern, leaving a third null entry in datatypes.
      datatypes["PY_LIST"] = alias;
      id2datatypes[10] = datatypes["PY_LIST"];
      datatype2id["PY_LIST"] = 10;
      // ENTITYCALL
      datatypes.TryGetValue("ENTITYCALL", out alias);
      datatypes["ENTITYCALL"] = alias;
      // Final write to id 10: afterwards id2datatypes[10] is the ENTITYCALL handler. datatype2id
      // still maps all five names to 10, so an id-to-name round trip cannot recover which of them
      // was meant.
      id2datatypes[10] = datatypes["ENTITYCALL"];
      datatype2id["ENTITYCALL"] = 10;
      // BLOB
      datatypes.TryGetValue("BLOB", out alias);
      datatypes["BLOB"] = alias;
      // BLOB is the last simple alias before the vectors and takes id 11.
      id2datatypes[11] = datatypes["BLOB"];
      datatype2id["BLOB"] = 11;
      // VECTOR2
      datatypes.TryGetValue("VECTOR2", out alias);
      datatypes["VECTOR2"] = alias;
      // VECTOR2 to VECTOR4 keep their base names with ids 15 to 17. reqCreateHorse below takes two
      // id-16 arguments.
      id2datatypes[15] = datatypes["VECTOR2"];
      datatype2id["VECTOR2"] = 15;
      // VECTOR3
      datatypes.TryGetValue("VECTOR3", out alias);
      datatypes["VECTOR3"] = alias;
      id2datatypes[16] = datatypes["VECTOR3"];
      datatype2id["VECTOR3"] = 16;
      // VECTOR4
      datatypes.TryGetValue("VECTOR4", out alias);
      datatypes["VECTOR4"] = alias;
      id2datatypes[17] = datatypes["VECTOR4"];
      datatype2id["VECTOR4"] = 17;
      // HORSE_DATA
      datatypes["HORSE_DATA"] = new DATATYPE_HORSE_DATA();
      id2datatypes[22] = datatypes["HORSE_DATA"];
      datatype2id["HORSE_DATA"] = 22;
      // HORSE_INFOS
      datatypes["HORSE_INFOS"] = new DATATYPE_HORSE_INFOS();
      id2datatypes[23] = datatypes["HORSE_INFOS"];
      datatype2id["HORSE_INFOS"] = 23;
      // HORESR_INFOS_LIST
      datatypes["HORESR_INFOS_LIST"] = new DATATYPE_HORESR_INFOS_LIST();
      // The key is spelled HORESR_INFOS_LIST in the name, the class and datatype2id alike. Any
      // lookup by name must use that exact spelling.
      id2datatypes[24] = datatypes["HORESR_INFOS_LIST"];
      datatype2id["HORESR_INFOS_LIST"] = 24;
      // PUBLISH_HORSE_INFO
      datatypes["PUBLISH_HORSE_INFO"] = new DATATYPE_PUBLISH_HORSE_INFO();
      id2datatypes[26] = datatypes["PUBLISH_HORSE_INFO"];
      datatype2id["PUBLISH_HORSE_INFO"] = 26;
      // LIST_PUBLISH_HORSE_INFO
      datatypes["LIST_PUBLISH_HORSE_INFO"] = new DATATYPE_LIST_PUBLISH_HORSE_INFO();
      id2datatypes[27] = datatypes["LIST_PUBLISH_HORSE_INFO"];
      datatype2id["LIST_PUBLISH_HORSE_INFO"] = 27;
      // PROCREATE_HORSE_INFO
      datatypes["PROCREATE_HORSE_INFO"] = new DATATYPE_PROCREATE_HORSE_INFO();
      id2datatypes[29] = datatypes["PROCREATE_HORSE_INFO"];
      datatype2id["PROCREATE_HORSE_INFO"] = 29;
      // LIST_PROCREATE_HORSE_INFO
      datatypes["LIST_PROCREATE_HORSE_INFO"] = new DATATYPE_LIST_PROCREATE_HORSE_INFO();
      id2datatypes[30] = datatypes["LIST_PROCREATE_HORSE_INFO"];
      datatype2id["LIST_PROCREATE_HORSE_INFO"] = 30;
      // PARENT_HORSE_INFO
      datatypes["PARENT_HORSE_INFO"] = new DATATYPE_PARENT_HORSE_INFO();
      id2datatypes[32] = datatypes["PARENT_HORSE_INFO"];
      datatype2id["PARENT_HORSE_INFO"] = 32;
      // LIST_PARENT_HORSE_INFO
      datatypes["LIST_PARENT_HORSE_INFO"] = new DATATYPE_LIST_PARENT_HORSE_INFO();
      id2datatypes[33] = datatypes["LIST_PARENT_HORSE_INFO"];
      datatype2id["LIST_PARENT_HORSE_INFO"] = 33;
      // COMMIT_HORSE_INFO
      datatypes["COMMIT_HORSE_INFO"] = new DATATYPE_COMMIT_HORSE_INFO();
      // Id 34 is the single argument of both reqPublishBusinessHorse and reqPublishProcreateHorse.
      id2datatypes[34] = datatypes["COMMIT_HORSE_INFO"];
      datatype2id["COMMIT_HORSE_INFO"] = 34;
      // PROPERTY_DATA
      datatypes["PROPERTY_DATA"] = new DATATYPE_PROPERTY_DATA();
      // Id 35 is used by onReqPurifyAttribute.
      id2datatypes[35] = datatypes["PROPERTY_DATA"];
      datatype2id["PROPERTY_DATA"] = 35;
      // MESSAGE_NOTIFY_INFO
      datatypes["MESSAGE_NOTIFY_INFO"] = new DATATYPE_MESSAGE_NOTIFY_INFO();
      id2datatypes[36] = datatypes["MESSAGE_NOTIFY_INFO"];
      datatype2id["MESSAGE_NOTIFY_INFO"] = 36;
      // LIST_MESSAGE_NOTIFY_INFO
      datatypes["LIST_MESSAGE_NOTIFY_INFO"] = new DATATYPE_LIST_MESSAGE_NOTIFY_INFO();
      id2datatypes[37] = datatypes["LIST_MESSAGE_NOTIFY_INFO"];
      datatype2id["LIST_MESSAGE_NOTIFY_INFO"] = 37;
      // TASK_INFO
      datatypes["TASK_INFO"] = new DATATYPE_TASK_INFO();
      id2datatypes[39] = datatypes["TASK_INFO"];
      datatype2id["TASK_INFO"] = 39;
      // LIST_TASK_INFO
      datatypes["LIST_TASK_INFO"] = new DATATYPE_LIST_TASK_INFO();
      id2datatypes[40] = datatypes["LIST_TASK_INFO"];
      datatype2id["LIST_TASK_INFO"] = 40;
      // HORSE_SUB_INFO
      datatypes["HORSE_SUB_INFO"] = new DATATYPE_HORSE_SUB_INFO();
      id2datatypes[42] = datatypes["HORSE_SUB_INFO"];
      datatype2id["HORSE_SUB_INFO"] = 42;
      // LIST_HORSE_SUB_INFO
      datatypes["LIST_HORSE_SUB_INFO"] = new DATATYPE_LIST_HORSE_SUB_INFO();
      id2datatypes[43] = datatypes["LIST_HORSE_SUB_INFO"];
      datatype2id["LIST_HORSE_SUB_INFO"] = 43;
      // ORDER_INFO
      datatypes["ORDER_INFO"] = new DATATYPE_ORDER_INFO();
      // Id 45 is the single argument of onReqAddVbc.
      id2datatypes[45] = datatypes["ORDER_INFO"];
      datatype2id["ORDER_INFO"] = 45;
      // HORSE_RANGE_INFOS
      datatypes["HORSE_RANGE_INFOS"] = new DATATYPE_HORSE_RANGE_INFOS();
      id2datatypes[46] = datatypes["HORSE_RANGE_INFOS"];
      datatype2id["HORSE_RANGE_INFOS"] = 46;
      // LIST_HORSE_RANGE_INFOS
      datatypes["LIST_HORSE_RANGE_INFOS"] = new DATATYPE_LIST_HORSE_RANGE_INFOS();
      id2datatypes[47] = datatypes["LIST_HORSE_RANGE_INFOS"];
      datatype2id["LIST_HORSE_RANGE_INFOS"] = 47;
      // NEW_PROCREATE_INFO
      datatypes["NEW_PROCREATE_INFO"] = new DATATYPE_NEW_PROCREATE_INFO();
      id2datatypes[49] = datatypes["NEW_PROCREATE_INFO"];
      datatype2id["NEW_PROCREATE_INFO"] = 49;
      // HORSE_HOME_INFO
      datatypes["HORSE_HOME_INFO"] = new DATATYPE_HORSE_HOME_INFO();
      id2datatypes[50] = datatypes["HORSE_HOME_INFO"];
      datatype2id["HORSE_HOME_INFO"] = 50;
      // LIST_HORSE_HOME_INFO
      datatypes["LIST_HORSE_HOME_INFO"] = new DATATYPE_LIST_HORSE_HOME_INFO();
      id2datatypes[51] = datatypes["LIST_HORSE_HOME_INFO"];
      datatype2id["LIST_HORSE_HOME_INFO"] = 51;
      // AnonymousArray_53
      datatypes["AnonymousArray_53"] = new DATATYPE_AnonymousArray_53();
      // The AnonymousArray entries follow the composite pattern. Each name carries the id it is
      // registered under: AnonymousArray_53 sits at 53, the first argument of
      // onReqBusinessHorseList.
      id2datatypes[53] = datatypes["AnonymousArray_53"];
      datatype2id["AnonymousArray_53"] = 53;
      // AnonymousArray_54
      datatypes["AnonymousArray_54"] = new DATATYPE_AnonymousArray_54();
      id2datatypes[54] = datatypes["AnonymousArray_54"];
      datatype2id["AnonymousArray_54"] = 54;
      // AnonymousArray_55
      datatypes["AnonymousArray_55"] = new DATATYPE_AnonymousArray_55();
      id2datatypes[55] = datatypes["AnonymousArray_55"];
      datatype2id["AnonymousArray_55"] = 55;
      // AnonymousArray_56
      datatypes["AnonymousArray_56"] = new DATATYPE_AnonymousArray_56();
      id2datatypes[56] = datatypes["AnonymousArray_56"];
      datatype2id["AnonymousArray_56"] = 56;
      // AnonymousArray_57
      datatypes["AnonymousArray_57"] = new DATATYPE_AnonymousArray_57();
      id2datatypes[57] = datatypes["AnonymousArray_57"];
      datatype2id["AnonymousArray_57"] = 57;
      // AnonymousArray_58
      datatypes["AnonymousArray_58"] = new DATATYPE_AnonymousArray_58();
      id2datatypes[58] = datatypes["AnonymousArray_58"];
      datatype2id["AnonymousArray_58"] = 58;

      // Runs only after every name and id is registered, so each bind call sees the complete
      // tables. It iterates names, not distinct handlers, so a handler stored under several names
      // is bound once per name; the UINT8 handler is bound under both UINT8 and STATE. The loop
      // only reads datatypes, so the collection is not modified during enumeration.
      foreach (string datatype in datatypes.Keys)
      {
        DATATYPE_BASE dataclass = datatypes[datatype];
        // Skips the null entries left by unmatched alias lookups, namely PY_DICT, PY_TUPLE and
        // PY_LIST. Calling bind on them would throw NullReferenceException.
        if (dataclass != null)
            dataclass.bind();
      }

    }

    /// <summary>
    /// Creates three modules, Account, Obstacle and Horse, and fills each one. Properties go into
    /// propertys by name and idpropertys by aliasID. Methods with a positive aliasID go into
    /// methods and idmethods. Those built as basemethod_ or cellmethod_ get aliasID -1 and go into
    /// methods plus base_methods/idbase_methods or cell_methods/idcell_methods, keyed by
    /// methodUtype. Every argument type is fetched from id2datatypes, so initDefTypes must already
    /// have run.
    /// </summary>
    public static void initScriptModules()
    {
      /*-----------------------------------------------------------------------------------------*/
      //                                Account
      /*-----------------------------------------------------------------------------------------*/
      ScriptModule module_Account = new ScriptModule("Account");
      // Registered by name here and by id 1 next. Both entries are the object that the following
      // statements fill in.
      moduledefs["Account"] = module_Account;
      idmoduledefs[1] = module_Account;
      // Every property follows one pattern: name, properUtype, properFlags, aliasID and default
      // value, then registration by name and by aliasID. position, direction and spaceID appear
      // with the same utypes and aliasIDs 1 to 3 in all three modules.
      Property self_Account_position = new Property();
      self_Account_position.name = "position";
      // A property carries two numbers, properUtype (40000 here) and aliasID (1). Only aliasID is
      // used as a key in this file, through idpropertys.
      self_Account_position.properUtype = 40000;
      self_Account_position.properFlags = 4;
      self_Account_position.aliasID = 1;
      // new Vector3() on UnityEngine's struct is the zero vector (0, 0, 0).
      self_Account_position.defaultVal = new Vector3();
      module_Account.propertys["position"] = self_Account_position;
      // Set to true with every property. Once any property is registered the flag stays true, so
      // each later assignment repeats the same value.
      module_Account.usePropertyDescrAlias = true;
      // Account's property aliasIDs run from 1 to 12 without gaps, so the UInt16 cast leaves each
      // value unchanged and no two properties share a key.
      module_Account.idpropertys[(UInt16)self_Account_position.aliasID] = self_Account_position;

      Property self_Account_direction = new Property();
      self_Account_direction.name = "direction";
      self_Account_direction.properUtype = 40001;
      self_Account_direction.properFlags = 4;
      self_Account_direction.aliasID = 2;
      self_Account_direction.defaultVal = new Vector3();
      module_Account.propertys["direction"] = self_Account_direction;
      module_Account.usePropertyDescrAlias = true;
      module_Account.idpropertys[(UInt16)self_Account_direction.aliasID] = self_Account_direction;

      Property self_Account_spaceID = new Property();
      self_Account_spaceID.name = "spaceID";
      self_Account_spaceID.properUtype = 40002;
      // spaceID's flags are 16, while position and direction use 4. The values are copied into the
      // Property as given.
      self_Account_spaceID.properFlags = 16;
      self_Account_spaceID.aliasID = 3;
      // 0u stores a boxed UInt32 zero. The runtime type of defaultVal varies by property: Vector3,
      // UInt32, Int32, Double, Byte or string.
      self_Account_spaceID.defaultVal = 0u;
      module_Account.propertys["spaceID"] = self_Account_spaceID;
      module_Account.usePropertyDescrAlias = true;
      module_Account.idpropertys[(UInt16)self_Account_spaceID.aliasID] = self_Account_spaceID;

      Property self_Account_give_prop = new Property();
      self_Account_give_prop.name = "give_prop";
      self_Account_give_prop.properUtype = 2;
      self_Account_give_prop.properFlags = 32;
      self_Account_give_prop.aliasID = 4;
      // Parsing the literal "5" yields Int32 5. Nothing is assigned in the empty catch, so if
      // parsing threw, defaultVal would keep whatever value a new Property starts with.
      try{self_Account_give_prop.defaultVal = Int32.Parse("5");}catch (Exception){}
      module_Account.propertys["give_prop"] = self_Account_give_prop;
      module_Account.usePropertyDescrAlias = true;
      module_Account.idpropertys[(UInt16)self_Account_give_prop.aliasID] = self_Account_give_prop;

      Property self_Account_gold = new Property();
      self_Account_gold.name = "gold";
      self_Account_gold.properUtype = 1;
      self_Account_gold.properFlags = 32;
      self_Account_gold.aliasID = 5;
      // Unlike the other parsed defaults, gold has a fallback: if Double.Parse throws, the catch
      // assigns 0.0. The default is 0.0 on either path and always a Double.
      try{self_Account_gold.defaultVal = Double.Parse("0.0");}catch (Exception){self_Account_gold.defaultVal = 0.0;}
      module_Account.propertys["gold"] = self_Account_gold;
      module_Account.usePropertyDescrAlias = true;
      module_Account.idpropertys[(UInt16)self_Account_gold.aliasID] = self_Account_gold;

      Property self_Account_loginNum = new Property();
      self_Account_loginNum.name = "loginNum";
      self_Account_loginNum.properUtype = 6;
      self_Account_loginNum.properFlags = 32;
      self_Account_loginNum.aliasID = 6;
      // UInt32.Parse("0") gives an unsigned zero, so loginNum's default is a UInt32, not an Int32
      // like give_prop's.
      try{self_Account_loginNum.defaultVal = UInt32.Parse("0");}catch (Exception){}
      module_Account.propertys["loginNum"] = self_Account_loginNum;
      module_Account.usePropertyDescrAlias = true;
      module_Account.idpropertys[(UInt16)self_Account_loginNum.aliasID] = self_Account_loginNum;

      Property self_Account_modelScale = new Property();
      self_Account_modelScale.name = "modelScale";
      self_Account_modelScale.properUtype = 24;
      self_Account_modelScale.properFlags = 4;
      self_Account_modelScale.aliasID = 7;
      // Byte.Parse gives byte 30. The same modelScale default of 30 is repeated for Obstacle and
      // Horse, though each module uses a different properUtype: 24, 31 and 49.
      try{self_Account_modelScale.defaultVal = Byte.Parse("30");}catch (Exception){}
      module_Account.propertys["modelScale"] = self_Account_modelScale;
      module_Account.usePropertyDescrAlias = true;
      module_Account.idpropertys[(UInt16)self_Account_modelScale.aliasID] = self_Account_modelScale;

      Property self_Account_name = new Property();
      self_Account_name.name = "name";
      self_Account_name.properUtype = 25;
      self_Account_name.properFlags = 4;
      self_Account_name.aliasID = 8;
      // String defaults are assigned directly without parsing, so these blocks need no try.
      self_Account_name.defaultVal = "";
      module_Account.propertys["name"] = self_Account_name;
      module_Account.usePropertyDescrAlias = true;
      module_Account.idpropertys[(UInt16)self_Account_name.aliasID] = self_Account_name;

      Property self_Account_nickname = new Property();
      self_Account_nickname.name = "nickname";
      self_Account_nickname.properUtype = 5;
      self_Account_nickname.properFlags = 32;
      self_Account_nickname.aliasID = 9;
      self_Account_nickname.defaultVal = "";
      module_Account.propertys["nickname"] = self_Account_nickname;
      module_Account.usePropertyDescrAlias = true;
      module_Account.idpropertys[(UInt16)self_Account_nickname.aliasID] = self_Account_nickname;

      Property self_Account_purify_prop = new Property();
      self_Account_purify_prop.name = "purify_prop";
      self_Account_purify_prop.properUtype = 3;
      self_Account_purify_prop.properFlags = 32;
      self_Account_purify_prop.aliasID = 10;
      // Same Int32 parse-and-swallow pattern as give_prop, giving 0.
      try{self_Account_purify_prop.defaultVal = Int32.Parse("0");}catch (Exception){}
      module_Account.propertys["purify_prop"] = self_Account_purify_prop;
      module_Account.usePropertyDescrAlias = true;
      module_Account.idpropertys[(UInt16)self_Account_purify_prop.aliasID] = self_Account_purify_prop;

      Property self_Account_uid = new Property();
      self_Account_uid.name = "uid";
      self_Account_uid.properUtype = 26;
      self_Account_uid.properFlags = 4;
      self_Account_uid.aliasID = 11;
      try{self_Account_uid.defaultVal = UInt32.Parse("0");}catch (Exception){}
      module_Account.propertys["uid"] = self_Account_uid;
      module_Account.usePropertyDescrAlias = true;
      module_Account.idpropertys[(UInt16)self_Account_uid.aliasID] = self_Account_uid;

      Property self_Account_uuid = new Property();
      self_Account_uuid.name = "uuid";
      self_Account_uuid.properUtype = 4;
      self_Account_uuid.properFlags = 32;
      self_Account_uuid.aliasID = 12;
      self_Account_uuid.defaultVal = "";
      module_Account.propertys["uuid"] = self_Account_uuid;
      module_Account.usePropertyDescrAlias = true;
      module_Account.idpropertys[(UInt16)self_Account_uuid.aliasID] = self_Account_uuid;

      // Argument lists hold handler objects in call order. Each id2datatypes lookup throws
      // KeyNotFoundException if the id was not registered. Id 23 resolves to the HORSE_INFOS
      // handler created in initDefTypes.
      List<DATATYPE_BASE> args_Account_addProcreateHorse = new List<DATATYPE_BASE>();
      args_Account_addProcreateHorse.Add(id2datatypes[23]);
      Method self_Account_addProcreateHorse = new Method();
      self_Account_addProcreateHorse.name = "addProcreateHorse";
      // methodUtype 53 and aliasID 1 are independent numbers. This method is keyed by aliasID in
      // idmethods and by name in methods; methodUtype is only stored.
      self_Account_addProcreateHorse.methodUtype = 53;
      self_Account_addProcreateHorse.aliasID = 1;
      self_Account_addProcreateHorse.args = args_Account_addProcreateHorse;
      module_Account.methods["addProcreateHorse"] = self_Account_addProcreateHorse;
      // Like usePropertyDescrAlias, it is set with every method to the same value, true.
      module_Account.useMethodDescrAlias = true;
      // Account's positive aliasIDs run 1 to 42 in the order the methods are registered here.
      // After the UInt16 cast each is a distinct idmethods key.
      module_Account.idmethods[(UInt16)self_Account_addProcreateHorse.aliasID] = self_Account_addProcreateHorse;

      List<DATATYPE_BASE> args_Account_flushHorseRestState = new List<DATATYPE_BASE>();
      // Id 5 resolves to the UINT64 handler shared by UUID.
      args_Account_flushHorseRestState.Add(id2datatypes[5]);
      Method self_Account_flushHorseRestState = new Method();
      self_Account_flushHorseRestState.name = "flushHorseRestState";
      self_Account_flushHorseRestState.methodUtype = 54;
      self_Account_flushHorseRestState.aliasID = 2;
      self_Account_flushHorseRestState.args = args_Account_flushHorseRestState;
      module_Account.methods["flushHorseRestState"] = self_Account_flushHorseRestState;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_flushHorseRestState.aliasID] = self_Account_flushHorseRestState;

      List<DATATYPE_BASE> args_Account_flushParentsInfo = new List<DATATYPE_BASE>();
      args_Account_flushParentsInfo.Add(id2datatypes[23]);
      Method self_Account_flushParentsInfo = new Method();
      self_Account_flushParentsInfo.name = "flushParentsInfo";
      self_Account_flushParentsInfo.methodUtype = 55;
      self_Account_flushParentsInfo.aliasID = 3;
      self_Account_flushParentsInfo.args = args_Account_flushParentsInfo;
      module_Account.methods["flushParentsInfo"] = self_Account_flushParentsInfo;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_flushParentsInfo.aliasID] = self_Account_flushParentsInfo;

      List<DATATYPE_BASE> args_Account_noticeProcreateMsg = new List<DATATYPE_BASE>();
      args_Account_noticeProcreateMsg.Add(id2datatypes[5]);
      Method self_Account_noticeProcreateMsg = new Method();
      self_Account_noticeProcreateMsg.name = "noticeProcreateMsg";
      self_Account_noticeProcreateMsg.methodUtype = 24;
      self_Account_noticeProcreateMsg.aliasID = 4;
      self_Account_noticeProcreateMsg.args = args_Account_noticeProcreateMsg;
      module_Account.methods["noticeProcreateMsg"] = self_Account_noticeProcreateMsg;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_noticeProcreateMsg.aliasID] = self_Account_noticeProcreateMsg;

      List<DATATYPE_BASE> args_Account_noticeProcreateState = new List<DATATYPE_BASE>();
      args_Account_noticeProcreateState.Add(id2datatypes[5]);
      Method self_Account_noticeProcreateState = new Method();
      self_Account_noticeProcreateState.name = "noticeProcreateState";
      self_Account_noticeProcreateState.methodUtype = 23;
      self_Account_noticeProcreateState.aliasID = 5;
      self_Account_noticeProcreateState.args = args_Account_noticeProcreateState;
      module_Account.methods["noticeProcreateState"] = self_Account_noticeProcreateState;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_noticeProcreateState.aliasID] = self_Account_noticeProcreateState;

      List<DATATYPE_BASE> args_Account_noticeTimeOutDropState = new List<DATATYPE_BASE>();
      args_Account_noticeTimeOutDropState.Add(id2datatypes[5]);
      Method self_Account_noticeTimeOutDropState = new Method();
      self_Account_noticeTimeOutDropState.name = "noticeTimeOutDropState";
      self_Account_noticeTimeOutDropState.methodUtype = 22;
      self_Account_noticeTimeOutDropState.aliasID = 6;
      self_Account_noticeTimeOutDropState.args = args_Account_noticeTimeOutDropState;
      module_Account.methods["noticeTimeOutDropState"] = self_Account_noticeTimeOutDropState;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_noticeTimeOutDropState.aliasID] = self_Account_noticeTimeOutDropState;

      List<DATATYPE_BASE> args_Account_notifyReadMessage = new List<DATATYPE_BASE>();
      args_Account_notifyReadMessage.Add(id2datatypes[5]);
      Method self_Account_notifyReadMessage = new Method();
      self_Account_notifyReadMessage.name = "notifyReadMessage";
      self_Account_notifyReadMessage.methodUtype = 66;
      self_Account_notifyReadMessage.aliasID = 7;
      self_Account_notifyReadMessage.args = args_Account_notifyReadMessage;
      module_Account.methods["notifyReadMessage"] = self_Account_notifyReadMessage;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_notifyReadMessage.aliasID] = self_Account_notifyReadMessage;

      List<DATATYPE_BASE> args_Account_notifyTaskFinish = new List<DATATYPE_BASE>();
      // Id 4 is SPACE_ID, the UINT32 handler.
      args_Account_notifyTaskFinish.Add(id2datatypes[4]);
      Method self_Account_notifyTaskFinish = new Method();
      self_Account_notifyTaskFinish.name = "notifyTaskFinish";
      self_Account_notifyTaskFinish.methodUtype = 74;
      self_Account_notifyTaskFinish.aliasID = 8;
      self_Account_notifyTaskFinish.args = args_Account_notifyTaskFinish;
      module_Account.methods["notifyTaskFinish"] = self_Account_notifyTaskFinish;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_notifyTaskFinish.aliasID] = self_Account_notifyTaskFinish;

      List<DATATYPE_BASE> args_Account_onNotice = new List<DATATYPE_BASE>();
      // Two-argument signature traced through the tables: id 2 gives the UINT8 handler via STATE,
      // and id 12 gives the UNICODE handler via HORSE_ID. args therefore holds the UINT8 handler
      // and then the UNICODE handler, in that order.
      args_Account_onNotice.Add(id2datatypes[2]);
      args_Account_onNotice.Add(id2datatypes[12]);
      Method self_Account_onNotice = new Method();
      self_Account_onNotice.name = "onNotice";
      self_Account_onNotice.methodUtype = 67;
      self_Account_onNotice.aliasID = 9;
      self_Account_onNotice.args = args_Account_onNotice;
      module_Account.methods["onNotice"] = self_Account_onNotice;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onNotice.aliasID] = self_Account_onNotice;

      List<DATATYPE_BASE> args_Account_onRemoveBusinessHorse = new List<DATATYPE_BASE>();
      args_Account_onRemoveBusinessHorse.Add(id2datatypes[5]);
      Method self_Account_onRemoveBusinessHorse = new Method();
      self_Account_onRemoveBusinessHorse.name = "onRemoveBusinessHorse";
      self_Account_onRemoveBusinessHorse.methodUtype = 47;
      self_Account_onRemoveBusinessHorse.aliasID = 10;
      self_Account_onRemoveBusinessHorse.args = args_Account_onRemoveBusinessHorse;
      module_Account.methods["onRemoveBusinessHorse"] = self_Account_onRemoveBusinessHorse;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onRemoveBusinessHorse.aliasID] = self_Account_onRemoveBusinessHorse;

      List<DATATYPE_BASE> args_Account_onReqActivity = new List<DATATYPE_BASE>();
      // SPACE_ID then HORSE_ID; reqActivity below takes the same two ids in the same order.
      args_Account_onReqActivity.Add(id2datatypes[4]);
      args_Account_onReqActivity.Add(id2datatypes[12]);
      Method self_Account_onReqActivity = new Method();
      self_Account_onReqActivity.name = "onReqActivity";
      self_Account_onReqActivity.methodUtype = 89;
      self_Account_onReqActivity.aliasID = 11;
      self_Account_onReqActivity.args = args_Account_onReqActivity;
      module_Account.methods["onReqActivity"] = self_Account_onReqActivity;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqActivity.aliasID] = self_Account_onReqActivity;

      List<DATATYPE_BASE> args_Account_onReqAddPurifyProp = new List<DATATYPE_BASE>();
      args_Account_onReqAddPurifyProp.Add(id2datatypes[2]);
      Method self_Account_onReqAddPurifyProp = new Method();
      self_Account_onReqAddPurifyProp.name = "onReqAddPurifyProp";
      self_Account_onReqAddPurifyProp.methodUtype = 85;
      self_Account_onReqAddPurifyProp.aliasID = 12;
      self_Account_onReqAddPurifyProp.args = args_Account_onReqAddPurifyProp;
      module_Account.methods["onReqAddPurifyProp"] = self_Account_onReqAddPurifyProp;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqAddPurifyProp.aliasID] = self_Account_onReqAddPurifyProp;

      List<DATATYPE_BASE> args_Account_onReqAddVbc = new List<DATATYPE_BASE>();
      // Id 45 is ORDER_INFO, a composite handler rather than an alias.
      args_Account_onReqAddVbc.Add(id2datatypes[45]);
      Method self_Account_onReqAddVbc = new Method();
      self_Account_onReqAddVbc.name = "onReqAddVbc";
      self_Account_onReqAddVbc.methodUtype = 25;
      self_Account_onReqAddVbc.aliasID = 13;
      self_Account_onReqAddVbc.args = args_Account_onReqAddVbc;
      module_Account.methods["onReqAddVbc"] = self_Account_onReqAddVbc;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqAddVbc.aliasID] = self_Account_onReqAddVbc;

      List<DATATYPE_BASE> args_Account_onReqAddVirtualVbc = new List<DATATYPE_BASE>();
      args_Account_onReqAddVirtualVbc.Add(id2datatypes[2]);
      Method self_Account_onReqAddVirtualVbc = new Method();
      self_Account_onReqAddVirtualVbc.name = "onReqAddVirtualVbc";
      self_Account_onReqAddVirtualVbc.methodUtype = 84;
      self_Account_onReqAddVirtualVbc.aliasID = 14;
      self_Account_onReqAddVirtualVbc.args = args_Account_onReqAddVirtualVbc;
      module_Account.methods["onReqAddVirtualVbc"] = self_Account_onReqAddVirtualVbc;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqAddVirtualVbc.aliasID] = self_Account_onReqAddVirtualVbc;

      List<DATATYPE_BASE> args_Account_onReqBuildBusinessHorse = new List<DATATYPE_BASE>();
      args_Account_onReqBuildBusinessHorse.Add(id2datatypes[23]);
      Method self_Account_onReqBuildBusinessHorse = new Method();
      self_Account_onReqBuildBusinessHorse.name = "onReqBuildBusinessHorse";
      self_Account_onReqBuildBusinessHorse.methodUtype = 36;
      self_Account_onReqBuildBusinessHorse.aliasID = 15;
      self_Account_onReqBuildBusinessHorse.args = args_Account_onReqBuildBusinessHorse;
      module_Account.methods["onReqBuildBusinessHorse"] = self_Account_onReqBuildBusinessHorse;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqBuildBusinessHorse.aliasID] = self_Account_onReqBuildBusinessHorse;

      List<DATATYPE_BASE> args_Account_onReqBusinessHorseList = new List<DATATYPE_BASE>();
      // AnonymousArray_53 (id 53) first, then SPACE_ID (id 4).
      args_Account_onReqBusinessHorseList.Add(id2datatypes[53]);
      args_Account_onReqBusinessHorseList.Add(id2datatypes[4]);
      Method self_Account_onReqBusinessHorseList = new Method();
      self_Account_onReqBusinessHorseList.name = "onReqBusinessHorseList";
      self_Account_onReqBusinessHorseList.methodUtype = 37;
      self_Account_onReqBusinessHorseList.aliasID = 16;
      self_Account_onReqBusinessHorseList.args = args_Account_onReqBusinessHorseList;
      module_Account.methods["onReqBusinessHorseList"] = self_Account_onReqBusinessHorseList;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqBusinessHorseList.aliasID] = self_Account_onReqBusinessHorseList;

      List<DATATYPE_BASE> args_Account_onReqBuyBusinessHorse = new List<DATATYPE_BASE>();
      args_Account_onReqBuyBusinessHorse.Add(id2datatypes[23]);
      args_Account_onReqBuyBusinessHorse.Add(id2datatypes[2]);
      Method self_Account_onReqBuyBusinessHorse = new Method();
      self_Account_onReqBuyBusinessHorse.name = "onReqBuyBusinessHorse";
      self_Account_onReqBuyBusinessHorse.methodUtype = 46;
      self_Account_onReqBuyBusinessHorse.aliasID = 17;
      self_Account_onReqBuyBusinessHorse.args = args_Account_onReqBuyBusinessHorse;
      module_Account.methods["onReqBuyBusinessHorse"] = self_Account_onReqBuyBusinessHorse;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqBuyBusinessHorse.aliasID] = self_Account_onReqBuyBusinessHorse;

      List<DATATYPE_BASE> args_Account_onReqCreateHorse = new List<DATATYPE_BASE>();
      args_Account_onReqCreateHorse.Add(id2datatypes[2]);
      args_Account_onReqCreateHorse.Add(id2datatypes[42]);
      Method self_Account_onReqCreateHorse = new Method();
      self_Account_onReqCreateHorse.name = "onReqCreateHorse";
      self_Account_onReqCreateHorse.methodUtype = 39;
      self_Account_onReqCreateHorse.aliasID = 18;
      self_Account_onReqCreateHorse.args = args_Account_onReqCreateHorse;
      module_Account.methods["onReqCreateHorse"] = self_Account_onReqCreateHorse;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqCreateHorse.aliasID] = self_Account_onReqCreateHorse;

      List<DATATYPE_BASE> args_Account_onReqFindProcreateHorseInfo = new List<DATATYPE_BASE>();
      args_Account_onReqFindProcreateHorseInfo.Add(id2datatypes[29]);
      Method self_Account_onReqFindProcreateHorseInfo = new Method();
      self_Account_onReqFindProcreateHorseInfo.name = "onReqFindProcreateHorseInfo";
      self_Account_onReqFindProcreateHorseInfo.methodUtype = 81;
      self_Account_onReqFindProcreateHorseInfo.aliasID = 19;
      self_Account_onReqFindProcreateHorseInfo.args = args_Account_onReqFindProcreateHorseInfo;
      module_Account.methods["onReqFindProcreateHorseInfo"] = self_Account_onReqFindProcreateHorseInfo;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqFindProcreateHorseInfo.aliasID] = self_Account_onReqFindProcreateHorseInfo;

      List<DATATYPE_BASE> args_Account_onReqFindTradeHorseInfo = new List<DATATYPE_BASE>();
      args_Account_onReqFindTradeHorseInfo.Add(id2datatypes[26]);
      Method self_Account_onReqFindTradeHorseInfo = new Method();
      self_Account_onReqFindTradeHorseInfo.name = "onReqFindTradeHorseInfo";
      self_Account_onReqFindTradeHorseInfo.methodUtype = 80;
      self_Account_onReqFindTradeHorseInfo.aliasID = 20;
      self_Account_onReqFindTradeHorseInfo.args = args_Account_onReqFindTradeHorseInfo;
      module_Account.methods["onReqFindTradeHorseInfo"] = self_Account_onReqFindTradeHorseInfo;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqFindTradeHorseInfo.aliasID] = self_Account_onReqFindTradeHorseInfo;

      List<DATATYPE_BASE> args_Account_onReqGetBusinessHorseInfo = new List<DATATYPE_BASE>();
      // This method and onReqGetProcreateHorseInfo share the argument ids 47 and 4, so both lists
      // contain the same two handler objects.
      args_Account_onReqGetBusinessHorseInfo.Add(id2datatypes[47]);
      args_Account_onReqGetBusinessHorseInfo.Add(id2datatypes[4]);
      Method self_Account_onReqGetBusinessHorseInfo = new Method();
      self_Account_onReqGetBusinessHorseInfo.name = "onReqGetBusinessHorseInfo";
      self_Account_onReqGetBusinessHorseInfo.methodUtype = 16;
      self_Account_onReqGetBusinessHorseInfo.aliasID = 21;
      self_Account_onReqGetBusinessHorseInfo.args = args_Account_onReqGetBusinessHorseInfo;
      module_Account.methods["onReqGetBusinessHorseInfo"] = self_Account_onReqGetBusinessHorseInfo;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqGetBusinessHorseInfo.aliasID] = self_Account_onReqGetBusinessHorseInfo;

      List<DATATYPE_BASE> args_Account_onReqGetNewProcreateHorseList = new List<DATATYPE_BASE>();
      // AnonymousArray_54 then SPACE_ID, the same shape as onReqBusinessHorseList with a different
      // first type.
      args_Account_onReqGetNewProcreateHorseList.Add(id2datatypes[54]);
      args_Account_onReqGetNewProcreateHorseList.Add(id2datatypes[4]);
      Method self_Account_onReqGetNewProcreateHorseList = new Method();
      self_Account_onReqGetNewProcreateHorseList.name = "onReqGetNewProcreateHorseList";
      self_Account_onReqGetNewProcreateHorseList.methodUtype = 56;
      self_Account_onReqGetNewProcreateHorseList.aliasID = 22;
      self_Account_onReqGetNewProcreateHorseList.args = args_Account_onReqGetNewProcreateHorseList;
      module_Account.methods["onReqGetNewProcreateHorseList"] = self_Account_onReqGetNewProcreateHorseList;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqGetNewProcreateHorseList.aliasID] = self_Account_onReqGetNewProcreateHorseList;

      List<DATATYPE_BASE> args_Account_onReqGetProcreateHorseInfo = new List<DATATYPE_BASE>();
      args_Account_onReqGetProcreateHorseInfo.Add(id2datatypes[47]);
      args_Account_onReqGetProcreateHorseInfo.Add(id2datatypes[4]);
      Method self_Account_onReqGetProcreateHorseInfo = new Method();
      self_Account_onReqGetProcreateHorseInfo.name = "onReqGetProcreateHorseInfo";
      self_Account_onReqGetProcreateHorseInfo.methodUtype = 19;
      self_Account_onReqGetProcreateHorseInfo.aliasID = 23;
      self_Account_onReqGetProcreateHorseInfo.args = args_Account_onReqGetProcreateHorseInfo;
      module_Account.methods["onReqGetProcreateHorseInfo"] = self_Account_onReqGetProcreateHorseInfo;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqGetProcreateHorseInfo.aliasID] = self_Account_onReqGetProcreateHorseInfo;

      List<DATATYPE_BASE> args_Account_onReqGetSingleBusinessHorseInfo = new List<DATATYPE_BASE>();
      args_Account_onReqGetSingleBusinessHorseInfo.Add(id2datatypes[23]);
      Method self_Account_onReqGetSingleBusinessHorseInfo = new Method();
      self_Account_onReqGetSingleBusinessHorseInfo.name = "onReqGetSingleBusinessHorseInfo";
      self_Account_onReqGetSingleBusinessHorseInfo.methodUtype = 41;
      self_Account_onReqGetSingleBusinessHorseInfo.aliasID = 24;
      self_Account_onReqGetSingleBusinessHorseInfo.args = args_Account_onReqGetSingleBusinessHorseInfo;
      module_Account.methods["onReqGetSingleBusinessHorseInfo"] = self_Account_onReqGetSingleBusinessHorseInfo;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqGetSingleBusinessHorseInfo.aliasID] = self_Account_onReqGetSingleBusinessHorseInfo;

      List<DATATYPE_BASE> args_Account_onReqGetSingleProcreateHorseInfo = new List<DATATYPE_BASE>();
      args_Account_onReqGetSingleProcreateHorseInfo.Add(id2datatypes[29]);
      Method self_Account_onReqGetSingleProcreateHorseInfo = new Method();
      self_Account_onReqGetSingleProcreateHorseInfo.name = "onReqGetSingleProcreateHorseInfo";
      self_Account_onReqGetSingleProcreateHorseInfo.methodUtype = 20;
      self_Account_onReqGetSingleProcreateHorseInfo.aliasID = 25;
      self_Account_onReqGetSingleProcreateHorseInfo.args = args_Account_onReqGetSingleProcreateHorseInfo;
      module_Account.methods["onReqGetSingleProcreateHorseInfo"] = self_Account_onReqGetSingleProcreateHorseInfo;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqGetSingleProcreateHorseInfo.aliasID] = self_Account_onReqGetSingleProcreateHorseInfo;

      List<DATATYPE_BASE> args_Account_onReqGetSingleTradeHorseInfo = new List<DATATYPE_BASE>();
      args_Account_onReqGetSingleTradeHorseInfo.Add(id2datatypes[26]);
      Method self_Account_onReqGetSingleTradeHorseInfo = new Method();
      self_Account_onReqGetSingleTradeHorseInfo.name = "onReqGetSingleTradeHorseInfo";
      self_Account_onReqGetSingleTradeHorseInfo.methodUtype = 21;
      self_Account_onReqGetSingleTradeHorseInfo.aliasID = 26;
      self_Account_onReqGetSingleTradeHorseInfo.args = args_Account_onReqGetSingleTradeHorseInfo;
      module_Account.methods["onReqGetSingleTradeHorseInfo"] = self_Account_onReqGetSingleTradeHorseInfo;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqGetSingleTradeHorseInfo.aliasID] = self_Account_onReqGetSingleTradeHorseInfo;

      List<DATATYPE_BASE> args_Account_onReqGetTaskIdList = new List<DATATYPE_BASE>();
      args_Account_onReqGetTaskIdList.Add(id2datatypes[40]);
      Method self_Account_onReqGetTaskIdList = new Method();
      self_Account_onReqGetTaskIdList.name = "onReqGetTaskIdList";
      self_Account_onReqGetTaskIdList.methodUtype = 72;
      self_Account_onReqGetTaskIdList.aliasID = 27;
      self_Account_onReqGetTaskIdList.args = args_Account_onReqGetTaskIdList;
      module_Account.methods["onReqGetTaskIdList"] = self_Account_onReqGetTaskIdList;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqGetTaskIdList.aliasID] = self_Account_onReqGetTaskIdList;

      List<DATATYPE_BASE> args_Account_onReqGetTaskReward = new List<DATATYPE_BASE>();
      args_Account_onReqGetTaskReward.Add(id2datatypes[2]);
      Method self_Account_onReqGetTaskReward = new Method();
      self_Account_onReqGetTaskReward.name = "onReqGetTaskReward";
      self_Account_onReqGetTaskReward.methodUtype = 73;
      self_Account_onReqGetTaskReward.aliasID = 28;
      self_Account_onReqGetTaskReward.args = args_Account_onReqGetTaskReward;
      module_Account.methods["onReqGetTaskReward"] = self_Account_onReqGetTaskReward;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqGetTaskReward.aliasID] = self_Account_onReqGetTaskReward;

      List<DATATYPE_BASE> args_Account_onReqHorseList = new List<DATATYPE_BASE>();
      args_Account_onReqHorseList.Add(id2datatypes[43]);
      Method self_Account_onReqHorseList = new Method();
      self_Account_onReqHorseList.name = "onReqHorseList";
      self_Account_onReqHorseList.methodUtype = 40;
      self_Account_onReqHorseList.aliasID = 29;
      self_Account_onReqHorseList.args = args_Account_onReqHorseList;
      module_Account.methods["onReqHorseList"] = self_Account_onReqHorseList;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqHorseList.aliasID] = self_Account_onReqHorseList;

      List<DATATYPE_BASE> args_Account_onReqHorseSort = new List<DATATYPE_BASE>();
      // Three arguments: AnonymousArray_57, then SPACE_ID, then STATE.
      args_Account_onReqHorseSort.Add(id2datatypes[57]);
      args_Account_onReqHorseSort.Add(id2datatypes[4]);
      args_Account_onReqHorseSort.Add(id2datatypes[2]);
      Method self_Account_onReqHorseSort = new Method();
      self_Account_onReqHorseSort.name = "onReqHorseSort";
      self_Account_onReqHorseSort.methodUtype = 79;
      self_Account_onReqHorseSort.aliasID = 30;
      self_Account_onReqHorseSort.args = args_Account_onReqHorseSort;
      module_Account.methods["onReqHorseSort"] = self_Account_onReqHorseSort;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqHorseSort.aliasID] = self_Account_onReqHorseSort;

      List<DATATYPE_BASE> args_Account_onReqMessageNotifyList = new List<DATATYPE_BASE>();
      // AnonymousArray_55 then SPACE_ID.
      args_Account_onReqMessageNotifyList.Add(id2datatypes[55]);
      args_Account_onReqMessageNotifyList.Add(id2datatypes[4]);
      Method self_Account_onReqMessageNotifyList = new Method();
      self_Account_onReqMessageNotifyList.name = "onReqMessageNotifyList";
      self_Account_onReqMessageNotifyList.methodUtype = 64;
      self_Account_onReqMessageNotifyList.aliasID = 31;
      self_Account_onReqMessageNotifyList.args = args_Account_onReqMessageNotifyList;
      module_Account.methods["onReqMessageNotifyList"] = self_Account_onReqMessageNotifyList;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqMessageNotifyList.aliasID] = self_Account_onReqMessageNotifyList;

      List<DATATYPE_BASE> args_Account_onReqModifyNickName = new List<DATATYPE_BASE>();
      args_Account_onReqModifyNickName.Add(id2datatypes[2]);
      Method self_Account_onReqModifyNickName = new Method();
      self_Account_onReqModifyNickName.name = "onReqModifyNickName";
      self_Account_onReqModifyNickName.methodUtype = 26;
      self_Account_onReqModifyNickName.aliasID = 32;
      self_Account_onReqModifyNickName.args = args_Account_onReqModifyNickName;
      module_Account.methods["onReqModifyNickName"] = self_Account_onReqModifyNickName;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqModifyNickName.aliasID] = self_Account_onReqModifyNickName;

      List<DATATYPE_BASE> args_Account_onReqProcreateHorse = new List<DATATYPE_BASE>();
      args_Account_onReqProcreateHorse.Add(id2datatypes[23]);
      args_Account_onReqProcreateHorse.Add(id2datatypes[2]);
      Method self_Account_onReqProcreateHorse = new Method();
      self_Account_onReqProcreateHorse.name = "onReqProcreateHorse";
      self_Account_onReqProcreateHorse.methodUtype = 52;
      self_Account_onReqProcreateHorse.aliasID = 33;
      self_Account_onReqProcreateHorse.args = args_Account_onReqProcreateHorse;
      module_Account.methods["onReqProcreateHorse"] = self_Account_onReqProcreateHorse;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqProcreateHorse.aliasID] = self_Account_onReqProcreateHorse;

      List<DATATYPE_BASE> args_Account_onReqPublishBusinessHorse = new List<DATATYPE_BASE>();
      args_Account_onReqPublishBusinessHorse.Add(id2datatypes[5]);
      Method self_Account_onReqPublishBusinessHorse = new Method();
      self_Account_onReqPublishBusinessHorse.name = "onReqPublishBusinessHorse";
      self_Account_onReqPublishBusinessHorse.methodUtype = 14;
      self_Account_onReqPublishBusinessHorse.aliasID = 34;
      self_Account_onReqPublishBusinessHorse.args = args_Account_onReqPublishBusinessHorse;
      module_Account.methods["onReqPublishBusinessHorse"] = self_Account_onReqPublishBusinessHorse;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqPublishBusinessHorse.aliasID] = self_Account_onReqPublishBusinessHorse;

      List<DATATYPE_BASE> args_Account_onReqPublishProcreateHorse = new List<DATATYPE_BASE>();
      args_Account_onReqPublishProcreateHorse.Add(id2datatypes[5]);
      Method self_Account_onReqPublishProcreateHorse = new Method();
      self_Account_onReqPublishProcreateHorse.name = "onReqPublishProcreateHorse";
      self_Account_onReqPublishProcreateHorse.methodUtype = 17;
      self_Account_onReqPublishProcreateHorse.aliasID = 35;
      self_Account_onReqPublishProcreateHorse.args = args_Account_onReqPublishProcreateHorse;
      module_Account.methods["onReqPublishProcreateHorse"] = self_Account_onReqPublishProcreateHorse;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqPublishProcreateHorse.aliasID] = self_Account_onReqPublishProcreateHorse;

      List<DATATYPE_BASE> args_Account_onReqPurifyAttribute = new List<DATATYPE_BASE>();
      args_Account_onReqPurifyAttribute.Add(id2datatypes[35]);
      Method self_Account_onReqPurifyAttribute = new Method();
      self_Account_onReqPurifyAttribute.name = "onReqPurifyAttribute";
      self_Account_onReqPurifyAttribute.methodUtype = 59;
      self_Account_onReqPurifyAttribute.aliasID = 36;
      self_Account_onReqPurifyAttribute.args = args_Account_onReqPurifyAttribute;
      module_Account.methods["onReqPurifyAttribute"] = self_Account_onReqPurifyAttribute;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqPurifyAttribute.aliasID] = self_Account_onReqPurifyAttribute;

      List<DATATYPE_BASE> args_Account_onReqReadMessageNotify = new List<DATATYPE_BASE>();
      args_Account_onReqReadMessageNotify.Add(id2datatypes[2]);
      Method self_Account_onReqReadMessageNotify = new Method();
      self_Account_onReqReadMessageNotify.name = "onReqReadMessageNotify";
      self_Account_onReqReadMessageNotify.methodUtype = 65;
      self_Account_onReqReadMessageNotify.aliasID = 37;
      self_Account_onReqReadMessageNotify.args = args_Account_onReqReadMessageNotify;
      module_Account.methods["onReqReadMessageNotify"] = self_Account_onReqReadMessageNotify;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqReadMessageNotify.aliasID] = self_Account_onReqReadMessageNotify;

      List<DATATYPE_BASE> args_Account_onReqRemoveBusinessHorse = new List<DATATYPE_BASE>();
      args_Account_onReqRemoveBusinessHorse.Add(id2datatypes[5]);
      Method self_Account_onReqRemoveBusinessHorse = new Method();
      self_Account_onReqRemoveBusinessHorse.name = "onReqRemoveBusinessHorse";
      self_Account_onReqRemoveBusinessHorse.methodUtype = 15;
      self_Account_onReqRemoveBusinessHorse.aliasID = 38;
      self_Account_onReqRemoveBusinessHorse.args = args_Account_onReqRemoveBusinessHorse;
      module_Account.methods["onReqRemoveBusinessHorse"] = self_Account_onReqRemoveBusinessHorse;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqRemoveBusinessHorse.aliasID] = self_Account_onReqRemoveBusinessHorse;

      List<DATATYPE_BASE> args_Account_onReqRemoveProcreateHorse = new List<DATATYPE_BASE>();
      args_Account_onReqRemoveProcreateHorse.Add(id2datatypes[5]);
      Method self_Account_onReqRemoveProcreateHorse = new Method();
      self_Account_onReqRemoveProcreateHorse.name = "onReqRemoveProcreateHorse";
      self_Account_onReqRemoveProcreateHorse.methodUtype = 18;
      self_Account_onReqRemoveProcreateHorse.aliasID = 39;
      self_Account_onReqRemoveProcreateHorse.args = args_Account_onReqRemoveProcreateHorse;
      module_Account.methods["onReqRemoveProcreateHorse"] = self_Account_onReqRemoveProcreateHorse;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqRemoveProcreateHorse.aliasID] = self_Account_onReqRemoveProcreateHorse;

      List<DATATYPE_BASE> args_Account_onReqSaveorCanelAttribute = new List<DATATYPE_BASE>();
      args_Account_onReqSaveorCanelAttribute.Add(id2datatypes[5]);
      Method self_Account_onReqSaveorCanelAttribute = new Method();
      self_Account_onReqSaveorCanelAttribute.name = "onReqSaveorCanelAttribute";
      self_Account_onReqSaveorCanelAttribute.methodUtype = 60;
      self_Account_onReqSaveorCanelAttribute.aliasID = 40;
      self_Account_onReqSaveorCanelAttribute.args = args_Account_onReqSaveorCanelAttribute;
      module_Account.methods["onReqSaveorCanelAttribute"] = self_Account_onReqSaveorCanelAttribute;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqSaveorCanelAttribute.aliasID] = self_Account_onReqSaveorCanelAttribute;

      List<DATATYPE_BASE> args_Account_onReqSelectHorseGame = new List<DATATYPE_BASE>();
      args_Account_onReqSelectHorseGame.Add(id2datatypes[2]);
      Method self_Account_onReqSelectHorseGame = new Method();
      self_Account_onReqSelectHorseGame.name = "onReqSelectHorseGame";
      self_Account_onReqSelectHorseGame.methodUtype = 38;
      self_Account_onReqSelectHorseGame.aliasID = 41;
      self_Account_onReqSelectHorseGame.args = args_Account_onReqSelectHorseGame;
      module_Account.methods["onReqSelectHorseGame"] = self_Account_onReqSelectHorseGame;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onReqSelectHorseGame.aliasID] = self_Account_onReqSelectHorseGame;

      List<DATATYPE_BASE> args_Account_onServerCode = new List<DATATYPE_BASE>();
      // Id 8 is ENTITY_ID, backed by the INT32 handler; id 12 follows as HORSE_ID.
      args_Account_onServerCode.Add(id2datatypes[8]);
      args_Account_onServerCode.Add(id2datatypes[12]);
      Method self_Account_onServerCode = new Method();
      self_Account_onServerCode.name = "onServerCode";
      self_Account_onServerCode.methodUtype = 45;
      self_Account_onServerCode.aliasID = 42;
      self_Account_onServerCode.args = args_Account_onServerCode;
      module_Account.methods["onServerCode"] = self_Account_onServerCode;
      module_Account.useMethodDescrAlias = true;
      module_Account.idmethods[(UInt16)self_Account_onServerCode.aliasID] = self_Account_onServerCode;

      // Account's base methods start here. They differ from the methods above in three ways:
      // aliasID is -1, they are added to base_methods as well as methods, and idbase_methods keys
      // them by methodUtype instead of aliasID.
      List<DATATYPE_BASE> args_Account_reqActivity = new List<DATATYPE_BASE>();
      args_Account_reqActivity.Add(id2datatypes[4]);
      args_Account_reqActivity.Add(id2datatypes[12]);
      Method basemethod_Account_reqActivity = new Method();
      basemethod_Account_reqActivity.name = "reqActivity";
      basemethod_Account_reqActivity.methodUtype = 88;
      // -1 is never cast or used as a key in this file; numeric lookups of base methods go through
      // methodUtype instead.
      basemethod_Account_reqActivity.aliasID = -1;
      basemethod_Account_reqActivity.args = args_Account_reqActivity;
      // These share the methods table with the methods registered earlier. Their names all begin
      // with req, while the earlier names begin with on, add, flush, notice or notify, so no entry
      // overwrites another.
      module_Account.methods["reqActivity"] = basemethod_Account_reqActivity;
      module_Account.base_methods["reqActivity"] = basemethod_Account_reqActivity;
      // Keyed by methodUtype, 88 for reqActivity. Account's base methods all use different utypes,
      // so each gets its own key.
      module_Account.idbase_methods[basemethod_Account_reqActivity.methodUtype] = basemethod_Account_reqActivity;

      List<DATATYPE_BASE> args_Account_reqAddPurifyProp = new List<DATATYPE_BASE>();
      args_Account_reqAddPurifyProp.Add(id2datatypes[4]);
      Method basemethod_Account_reqAddPurifyProp = new Method();
      basemethod_Account_reqAddPurifyProp.name = "reqAddPurifyProp";
      basemethod_Account_reqAddPurifyProp.methodUtype = 83;
      basemethod_Account_reqAddPurifyProp.aliasID = -1;
      basemethod_Account_reqAddPurifyProp.args = args_Account_reqAddPurifyProp;
      module_Account.methods["reqAddPurifyProp"] = basemethod_Account_reqAddPurifyProp;
      module_Account.base_methods["reqAddPurifyProp"] = basemethod_Account_reqAddPurifyProp;
      module_Account.idbase_methods[basemethod_Account_reqAddPurifyProp.methodUtype] = basemethod_Account_reqAddPurifyProp;

      List<DATATYPE_BASE> args_Account_reqAddVbc = new List<DATATYPE_BASE>();
      // SPACE_ID then STATE, the reverse order of onReqBuyBusinessHorse's pattern of
      // composite-then-STATE.
      args_Account_reqAddVbc.Add(id2datatypes[4]);
      args_Account_reqAddVbc.Add(id2datatypes[2]);
      Method basemethod_Account_reqAddVbc = new Method();
      basemethod_Account_reqAddVbc.name = "reqAddVbc";
      basemethod_Account_reqAddVbc.methodUtype = 12;
      basemethod_Account_reqAddVbc.aliasID = -1;
      basemethod_Account_reqAddVbc.args = args_Account_reqAddVbc;
      module_Account.methods["reqAddVbc"] = basemethod_Account_reqAddVbc;
      module_Account.base_methods["reqAddVbc"] = basemethod_Account_reqAddVbc;
      module_Account.idbase_methods[basemethod_Account_reqAddVbc.methodUtype] = basemethod_Account_reqAddVbc;

      List<DATATYPE_BASE> args_Account_reqAddVirtualVbc = new List<DATATYPE_BASE>();
      args_Account_reqAddVirtualVbc.Add(id2datatypes[4]);
      Method basemethod_Account_reqAddVirtualVbc = new Method();
      basemethod_Account_reqAddVirtualVbc.name = "reqAddVirtualVbc";
      basemethod_Account_reqAddVirtualVbc.methodUtype = 82;
      basemethod_Account_reqAddVirtualVbc.aliasID = -1;
      basemethod_Account_reqAddVirtualVbc.args = args_Account_reqAddVirtualVbc;
      module_Account.methods["reqAddVirtualVbc"] = basemethod_Account_reqAddVirtualVbc;
      module_Account.base_methods["reqAddVirtualVbc"] = basemethod_Account_reqAddVirtualVbc;
      module_Account.idbase_methods[basemethod_Account_reqAddVirtualVbc.methodUtype] = basemethod_Account_reqAddVirtualVbc;

      List<DATATYPE_BASE> args_Account_reqBuildBusinessHorse = new List<DATATYPE_BASE>();
      // Takes an ENTITY_ID (INT32 handler) rather than the UUID used by most single-argument base
      // methods.
      args_Account_reqBuildBusinessHorse.Add(id2datatypes[8]);
      Method basemethod_Account_reqBuildBusinessHorse = new Method();
      basemethod_Account_reqBuildBusinessHorse.name = "reqBuildBusinessHorse";
      basemethod_Account_reqBuildBusinessHorse.methodUtype = 27;
      basemethod_Account_reqBuildBusinessHorse.aliasID = -1;
      basemethod_Account_reqBuildBusinessHorse.args = args_Account_reqBuildBusinessHorse;
      module_Account.methods["reqBuildBusinessHorse"] = basemethod_Account_reqBuildBusinessHorse;
      module_Account.base_methods["reqBuildBusinessHorse"] = basemethod_Account_reqBuildBusinessHorse;
      module_Account.idbase_methods[basemethod_Account_reqBuildBusinessHorse.methodUtype] = basemethod_Account_reqBuildBusinessHorse;

      // An id may repeat: two STATE arguments, then SPACE_ID. The first two entries are the same
      // UINT8 handler object.
      List<DATATYPE_BASE> args_Account_reqBuildSpecialBusinessHorse = new List<DATATYPE_BASE>();
      args_Account_reqBuildSpecialBusinessHorse.Add(id2datatypes[2]);
      args_Account_reqBuildSpecialBusinessHorse.Add(id2datatypes[2]);
      args_Account_reqBuildSpecialBusinessHorse.Add(id2datatypes[4]);
      Method basemethod_Account_reqBuildSpecialBusinessHorse = new Method();
      basemethod_Account_reqBuildSpecialBusinessHorse.name = "reqBuildSpecialBusinessHorse";
      basemethod_Account_reqBuildSpecialBusinessHorse.methodUtype = 29;
      basemethod_Account_reqBuildSpecialBusinessHorse.aliasID = -1;
      basemethod_Account_reqBuildSpecialBusinessHorse.args = args_Account_reqBuildSpecialBusinessHorse;
      module_Account.methods["reqBuildSpecialBusinessHorse"] = basemethod_Account_reqBuildSpecialBusinessHorse;
      module_Account.base_methods["reqBuildSpecialBusinessHorse"] = basemethod_Account_reqBuildSpecialBusinessHorse;
      module_Account.idbase_methods[basemethod_Account_reqBuildSpecialBusinessHorse.methodUtype] = basemethod_Account_reqBuildSpecialBusinessHorse;

      List<DATATYPE_BASE> args_Account_reqBuildTestBusinessHorse = new List<DATATYPE_BASE>();
      args_Account_reqBuildTestBusinessHorse.Add(id2datatypes[2]);
      Method basemethod_Account_reqBuildTestBusinessHorse = new Method();
      basemethod_Account_reqBuildTestBusinessHorse.name = "reqBuildTestBusinessHorse";
      basemethod_Account_reqBuildTestBusinessHorse.methodUtype = 28;
      basemethod_Account_reqBuildTestBusinessHorse.aliasID = -1;
      basemethod_Account_reqBuildTestBusinessHorse.args = args_Account_reqBuildTestBusinessHorse;
      module_Account.methods["reqBuildTestBusinessHorse"] = basemethod_Account_reqBuildTestBusinessHorse;
      module_Account.base_methods["reqBuildTestBusinessHorse"] = basemethod_Account_reqBuildTestBusinessHorse;
      module_Account.idbase_methods[basemethod_Account_reqBuildTestBusinessHorse.methodUtype] = basemethod_Account_reqBuildTestBusinessHorse;

      List<DATATYPE_BASE> args_Account_reqBuyBusinessHorse = new List<DATATYPE_BASE>();
      args_Account_reqBuyBusinessHorse.Add(id2datatypes[5]);
      Method basemethod_Account_reqBuyBusinessHorse = new Method();
      basemethod_Account_reqBuyBusinessHorse.name = "reqBuyBusinessHorse";
      basemethod_Account_reqBuyBusinessHorse.methodUtype = 42;
      basemethod_Account_reqBuyBusinessHorse.aliasID = -1;
      basemethod_Account_reqBuyBusinessHorse.args = args_Account_reqBuyBusinessHorse;
      module_Account.methods["reqBuyBusinessHorse"] = basemethod_Account_reqBuyBusinessHorse;
      module_Account.base_methods["reqBuyBusinessHorse"] = basemethod_Account_reqBuyBusinessHorse;
      module_Account.idbase_methods[basemethod_Account_reqBuyBusinessHorse.methodUtype] = basemethod_Account_reqBuyBusinessHorse;

      // UUID followed by two VECTOR3 arguments (id 16 twice).
      List<DATATYPE_BASE> args_Account_reqCreateHorse = new List<DATATYPE_BASE>();
      args_Account_reqCreateHorse.Add(id2datatypes[5]);
      args_Account_reqCreateHorse.Add(id2datatypes[16]);
      args_Account_reqCreateHorse.Add(id2datatypes[16]);
      Method basemethod_Account_reqCreateHorse = new Method();
      basemethod_Account_reqCreateHorse.name = "reqCreateHorse";
      basemethod_Account_reqCreateHorse.methodUtype = 33;
      basemethod_Account_reqCreateHorse.aliasID = -1;
      basemethod_Account_reqCreateHorse.args = args_Account_reqCreateHorse;
      module_Account.methods["reqCreateHorse"] = basemethod_Account_reqCreateHorse;
      module_Account.base_methods["reqCreateHorse"] = basemethod_Account_reqCreateHorse;
      module_Account.idbase_methods[basemethod_Account_reqCreateHorse.methodUtype] = basemethod_Account_reqCreateHorse;

      List<DATATYPE_BASE> args_Account_reqFindProcreateHorseInfo = new List<DATATYPE_BASE>();
      // Takes one HORSE_ID, as does reqFindTradeHorseInfo below.
      args_Account_reqFindProcreateHorseInfo.Add(id2datatypes[12]);
      Method basemethod_Account_reqFindProcreateHorseInfo = new Method();
      basemethod_Account_reqFindProcreateHorseInfo.name = "reqFindProcreateHorseInfo";
      basemethod_Account_reqFindProcreateHorseInfo.methodUtype = 77;
      basemethod_Account_reqFindProcreateHorseInfo.aliasID = -1;
      basemethod_Account_reqFindProcreateHorseInfo.args = args_Account_reqFindProcreateHorseInfo;
      module_Account.methods["reqFindProcreateHorseInfo"] = basemethod_Account_reqFindProcreateHorseInfo;
      module_Account.base_methods["reqFindProcreateHorseInfo"] = basemethod_Account_reqFindProcreateHorseInfo;
      module_Account.idbase_methods[basemethod_Account_reqFindProcreateHorseInfo.methodUtype] = basemethod_Account_reqFindProcreateHorseInfo;

      List<DATATYPE_BASE> args_Account_reqFindTradeHorseInfo = new List<DATATYPE_BASE>();
      args_Account_reqFindTradeHorseInfo.Add(id2datatypes[12]);
      Method basemethod_Account_reqFindTradeHorseInfo = new Method();
      basemethod_Account_reqFindTradeHorseInfo.name = "reqFindTradeHorseInfo";
      basemethod_Account_reqFindTradeHorseInfo.methodUtype = 76;
      basemethod_Account_reqFindTradeHorseInfo.aliasID = -1;
      basemethod_Account_reqFindTradeHorseInfo.args = args_Account_reqFindTradeHorseInfo;
      module_Account.methods["reqFindTradeHorseInfo"] = basemethod_Account_reqFindTradeHorseInfo;
      module_Account.base_methods["reqFindTradeHorseInfo"] = basemethod_Account_reqFindTradeHorseInfo;
      module_Account.idbase_methods[basemethod_Account_reqFindTradeHorseInfo.methodUtype] = basemethod_Account_reqFindTradeHorseInfo;

      List<DATATYPE_BASE> args_Account_reqGetBusinessHorseInfo = new List<DATATYPE_BASE>();
      // Two STATE arguments; reqGetProcreateHorseInfo uses the same pair.
      args_Account_reqGetBusinessHorseInfo.Add(id2datatypes[2]);
      args_Account_reqGetBusinessHorseInfo.Add(id2datatypes[2]);
      Method basemethod_Account_reqGetBusinessHorseInfo = new Method();
      basemethod_Account_reqGetBusinessHorseInfo.name = "reqGetBusinessHorseInfo";
      basemethod_Account_reqGetBusinessHorseInfo.methodUtype = 6;
      basemethod_Account_reqGetBusinessHorseInfo.aliasID = -1;
      basemethod_Account_reqGetBusinessHorseInfo.args = args_Account_reqGetBusinessHorseInfo;
      module_Account.methods["reqGetBusinessHorseInfo"] = basemethod_Account_reqGetBusinessHorseInfo;
      module_Account.base_methods["reqGetBusinessHorseInfo"] = basemethod_Account_reqGetBusinessHorseInfo;
      module_Account.idbase_methods[basemethod_Account_reqGetBusinessHorseInfo.methodUtype] = basemethod_Account_reqGetBusinessHorseInfo;

      // No arguments: the list stays empty but is still assigned, so args is an empty list rather
      // than null.
      List<DATATYPE_BASE> args_Account_reqGetBusinessHorseList = new List<DATATYPE_BASE>();
      Method basemethod_Account_reqGetBusinessHorseList = new Method();
      basemethod_Account_reqGetBusinessHorseList.name = "reqGetBusinessHorseList";
      basemethod_Account_reqGetBusinessHorseList.methodUtype = 30;
      basemethod_Account_reqGetBusinessHorseList.aliasID = -1;
      basemethod_Account_reqGetBusinessHorseList.args = args_Account_reqGetBusinessHorseList;
      module_Account.methods["reqGetBusinessHorseList"] = basemethod_Account_reqGetBusinessHorseList;
      module_Account.base_methods["reqGetBusinessHorseList"] = basemethod_Account_reqGetBusinessHorseList;
      module_Account.idbase_methods[basemethod_Account_reqGetBusinessHorseList.methodUtype] = basemethod_Account_reqGetBusinessHorseList;

      List<DATATYPE_BASE> args_Account_reqGetNewProcreateHorseList = new List<DATATYPE_BASE>();
      Method basemethod_Account_reqGetNewProcreateHorseList = new Method();
      basemethod_Account_reqGetNewProcreateHorseList.name = "reqGetNewProcreateHorseList";
      basemethod_Account_reqGetNewProcreateHorseList.methodUtype = 50;
      basemethod_Account_reqGetNewProcreateHorseList.aliasID = -1;
      basemethod_Account_reqGetNewProcreateHorseList.args = args_Account_reqGetNewProcreateHorseList;
      module_Account.methods["reqGetNewProcreateHorseList"] = basemethod_Account_reqGetNewProcreateHorseList;
      module_Account.base_methods["reqGetNewProcreateHorseList"] = basemethod_Account_reqGetNewProcreateHorseList;
      module_Account.idbase_methods[basemethod_Account_reqGetNewProcreateHorseList.methodUtype] = basemethod_Account_reqGetNewProcreateHorseList;

      List<DATATYPE_BASE> args_Account_reqGetProcreateHorseInfo = new List<DATATYPE_BASE>();
      args_Account_reqGetProcreateHorseInfo.Add(id2datatypes[2]);
      args_Account_reqGetProcreateHorseInfo.Add(id2datatypes[2]);
      Method basemethod_Account_reqGetProcreateHorseInfo = new Method();
      basemethod_Account_reqGetProcreateHorseInfo.name = "reqGetProcreateHorseInfo";
      basemethod_Account_reqGetProcreateHorseInfo.methodUtype = 9;
      basemethod_Account_reqGetProcreateHorseInfo.aliasID = -1;
      basemethod_Account_reqGetProcreateHorseInfo.args = args_Account_reqGetProcreateHorseInfo;
      module_Account.methods["reqGetProcreateHorseInfo"] = basemethod_Account_reqGetProcreateHorseInfo;
      module_Account.base_methods["reqGetProcreateHorseInfo"] = basemethod_Account_reqGetProcreateHorseInfo;
      module_Account.idbase_methods[basemethod_Account_reqGetProcreateHorseInfo.methodUtype] = basemethod_Account_reqGetProcreateHorseInfo;

      List<DATATYPE_BASE> args_Account_reqGetSingleBusinessHorseInfo = new List<DATATYPE_BASE>();
      args_Account_reqGetSingleBusinessHorseInfo.Add(id2datatypes[5]);
      Method basemethod_Account_reqGetSingleBusinessHorseInfo = new Method();
      basemethod_Account_reqGetSingleBusinessHorseInfo.name = "reqGetSingleBusinessHorseInfo";
      basemethod_Account_reqGetSingleBusinessHorseInfo.methodUtype = 35;
      basemethod_Account_reqGetSingleBusinessHorseInfo.aliasID = -1;
      basemethod_Account_reqGetSingleBusinessHorseInfo.args = args_Account_reqGetSingleBusinessHorseInfo;
      module_Account.methods["reqGetSingleBusinessHorseInfo"] = basemethod_Account_reqGetSingleBusinessHorseInfo;
      module_Account.base_methods["reqGetSingleBusinessHorseInfo"] = basemethod_Account_reqGetSingleBusinessHorseInfo;
      module_Account.idbase_methods[basemethod_Account_reqGetSingleBusinessHorseInfo.methodUtype] = basemethod_Account_reqGetSingleBusinessHorseInfo;

      List<DATATYPE_BASE> args_Account_reqGetSingleProcreateHorseInfo = new List<DATATYPE_BASE>();
      args_Account_reqGetSingleProcreateHorseInfo.Add(id2datatypes[5]);
      Method basemethod_Account_reqGetSingleProcreateHorseInfo = new Method();
      basemethod_Account_reqGetSingleProcreateHorseInfo.name = "reqGetSingleProcreateHorseInfo";
      basemethod_Account_reqGetSingleProcreateHorseInfo.methodUtype = 10;
      basemethod_Account_reqGetSingleProcreateHorseInfo.aliasID = -1;
      basemethod_Account_reqGetSingleProcreateHorseInfo.args = args_Account_reqGetSingleProcreateHorseInfo;
      module_Account.methods["reqGetSingleProcreateHorseInfo"] = basemethod_Account_reqGetSingleProcreateHorseInfo;
      module_Account.base_methods["reqGetSingleProcreateHorseInfo"] = basemethod_Account_reqGetSingleProcreateHorseInfo;
      module_Account.idbase_methods[basemethod_Account_reqGetSingleProcreateHorseInfo.methodUtype] = basemethod_Account_reqGetSingleProcreateHorseInfo;

      List<DATATYPE_BASE> args_Account_reqGetSingleTradeHorseInfo = new List<DATATYPE_BASE>();
      args_Account_reqGetSingleTradeHorseInfo.Add(id2datatypes[5]);
      Method basemethod_Account_reqGetSingleTradeHorseInfo = new Method();
      basemethod_Account_reqGetSingleTradeHorseInfo.name = "reqGetSingleTradeHorseInfo";
      basemethod_Account_reqGetSingleTradeHorseInfo.methodUtype = 11;
      basemethod_Account_reqGetSingleTradeHorseInfo.aliasID = -1;
      basemethod_Account_reqGetSingleTradeHorseInfo.args = args_Account_reqGetSingleTradeHorseInfo;
      module_Account.methods["reqGetSingleTradeHorseInfo"] = basemethod_Account_reqGetSingleTradeHorseInfo;
      module_Account.base_methods["reqGetSingleTradeHorseInfo"] = basemethod_Account_reqGetSingleTradeHorseInfo;
      module_Account.idbase_methods[basemethod_Account_reqGetSingleTradeHorseInfo.methodUtype] = basemethod_Account_reqGetSingleTradeHorseInfo;

      List<DATATYPE_BASE> args_Account_reqGetTaskIdList = new List<DATATYPE_BASE>();
      // Another argument-less base method; its empty list is assigned the same way.
      Method basemethod_Account_reqGetTaskIdList = new Method();
      basemethod_Account_reqGetTaskIdList.name = "reqGetTaskIdList";
      basemethod_Account_reqGetTaskIdList.methodUtype = 68;
      basemethod_Account_reqGetTaskIdList.aliasID = -1;
      basemethod_Account_reqGetTaskIdList.args = args_Account_reqGetTaskIdList;
      module_Account.methods["reqGetTaskIdList"] = basemethod_Account_reqGetTaskIdList;
      module_Account.base_methods["reqGetTaskIdList"] = basemethod_Account_reqGetTaskIdList;
      module_Account.idbase_methods[basemethod_Account_reqGetTaskIdList.methodUtype] = basemethod_Account_reqGetTaskIdList;

      List<DATATYPE_BASE> args_Account_reqGetTaskReward = new List<DATATYPE_BASE>();
      args_Account_reqGetTaskReward.Add(id2datatypes[4]);
      Method basemethod_Account_reqGetTaskReward = new Method();
      basemethod_Account_reqGetTaskReward.name = "reqGetTaskReward";
      basemethod_Account_reqGetTaskReward.methodUtype = 69;
      basemethod_Account_reqGetTaskReward.aliasID = -1;
      basemethod_Account_reqGetTaskReward.args = args_Account_reqGetTaskReward;
      module_Account.methods["reqGetTaskReward"] = basemethod_Account_reqGetTaskReward;
      module_Account.base_methods["reqGetTaskReward"] = basemethod_Account_reqGetTaskReward;
      module_Account.idbase_methods[basemethod_Account_reqGetTaskReward.methodUtype] = basemethod_Account_reqGetTaskReward;

      List<DATATYPE_BASE> args_Account_reqHorseList = new List<DATATYPE_BASE>();
      Method basemethod_Account_reqHorseList = new Method();
      basemethod_Account_reqHorseList.name = "reqHorseList";
      basemethod_Account_reqHorseList.methodUtype = 31;
      basemethod_Account_reqHorseList.aliasID = -1;
      basemethod_Account_reqHorseList.args = args_Account_reqHorseList;
      module_Account.methods["reqHorseList"] = basemethod_Account_reqHorseList;
      module_Account.base_methods["reqHorseList"] = basemethod_Account_reqHorseList;
      module_Account.idbase_methods[basemethod_Account_reqHorseList.methodUtype] = basemethod_Account_reqHorseList;

      // Longest signature here, at seven arguments: four STATE, one INT8 (id 6), then two
      // HORSE_ID. The order of these Add calls is the argument order.
      List<DATATYPE_BASE> args_Account_reqHorseSort = new List<DATATYPE_BASE>();
      args_Account_reqHorseSort.Add(id2datatypes[2]);
      args_Account_reqHorseSort.Add(id2datatypes[2]);
      args_Account_reqHorseSort.Add(id2datatypes[2]);
      args_Account_reqHorseSort.Add(id2datatypes[2]);
      args_Account_reqHorseSort.Add(id2datatypes[6]);
      args_Account_reqHorseSort.Add(id2datatypes[12]);
      args_Account_reqHorseSort.Add(id2datatypes[12]);
      Method basemethod_Account_reqHorseSort = new Method();
      basemethod_Account_reqHorseSort.name = "reqHorseSort";
      basemethod_Account_reqHorseSort.methodUtype = 75;
      basemethod_Account_reqHorseSort.aliasID = -1;
      basemethod_Account_reqHorseSort.args = args_Account_reqHorseSort;
      module_Account.methods["reqHorseSort"] = basemethod_Account_reqHorseSort;
      module_Account.base_methods["reqHorseSort"] = basemethod_Account_reqHorseSort;
      module_Account.idbase_methods[basemethod_Account_reqHorseSort.methodUtype] = basemethod_Account_reqHorseSort;

      List<DATATYPE_BASE> args_Account_reqMessageNotifyList = new List<DATATYPE_BASE>();
      Method basemethod_Account_reqMessageNotifyList = new Method();
      basemethod_Account_reqMessageNotifyList.name = "reqMessageNotifyList";
      basemethod_Account_reqMessageNotifyList.methodUtype = 61;
      basemethod_Account_reqMessageNotifyList.aliasID = -1;
      basemethod_Account_reqMessageNotifyList.args = args_Account_reqMessageNotifyList;
      module_Account.methods["reqMessageNotifyList"] = basemethod_Account_reqMessageNotifyList;
      module_Account.base_methods["reqMessageNotifyList"] = basemethod_Account_reqMessageNotifyList;
      module_Account.idbase_methods[basemethod_Account_reqMessageNotifyList.methodUtype] = basemethod_Account_reqMessageNotifyList;

      List<DATATYPE_BASE> args_Account_reqModifyNickName = new List<DATATYPE_BASE>();
      args_Account_reqModifyNickName.Add(id2datatypes[12]);
      Method basemethod_Account_reqModifyNickName = new Method();
      basemethod_Account_reqModifyNickName.name = "reqModifyNickName";
      basemethod_Account_reqModifyNickName.methodUtype = 13;
      basemethod_Account_reqModifyNickName.aliasID = -1;
      basemethod_Account_reqModifyNickName.args = args_Account_reqModifyNickName;
      module_Account.methods["reqModifyNickName"] = basemethod_Account_reqModifyNickName;
      module_Account.base_methods["reqModifyNickName"] = basemethod_Account_reqModifyNickName;
      module_Account.idbase_methods[basemethod_Account_reqModifyNickName.methodUtype] = basemethod_Account_reqModifyNickName;

      List<DATATYPE_BASE> args_Account_reqProcreateHorse = new List<DATATYPE_BASE>();
      // Two UUID arguments then one STATE. The second Add puts the same UINT64 handler instance in
      // again.
      args_Account_reqProcreateHorse.Add(id2datatypes[5]);
      args_Account_reqProcreateHorse.Add(id2datatypes[5]);
      args_Account_reqProcreateHorse.Add(id2datatypes[2]);
      Method basemethod_Account_reqProcreateHorse = new Method();
      basemethod_Account_reqProcreateHorse.name = "reqProcreateHorse";
      basemethod_Account_reqProcreateHorse.methodUtype = 48;
      basemethod_Account_reqProcreateHorse.aliasID = -1;
      basemethod_Account_reqProcreateHorse.args = args_Account_reqProcreateHorse;
      module_Account.methods["reqProcreateHorse"] = basemethod_Account_reqProcreateHorse;
      module_Account.base_methods["reqProcreateHorse"] = basemethod_Account_reqProcreateHorse;
      module_Account.idbase_methods[basemethod_Account_reqProcreateHorse.methodUtype] = basemethod_Account_reqProcreateHorse;

      List<DATATYPE_BASE> args_Account_reqPublishBusinessHorse = new List<DATATYPE_BASE>();
      // Id 34 is COMMIT_HORSE_INFO; reqPublishProcreateHorse below takes the same single argument.
      args_Account_reqPublishBusinessHorse.Add(id2datatypes[34]);
      Method basemethod_Account_reqPublishBusinessHorse = new Method();
      basemethod_Account_reqPublishBusinessHorse.name = "reqPublishBusinessHorse";
      basemethod_Account_reqPublishBusinessHorse.methodUtype = 4;
      basemethod_Account_reqPublishBusinessHorse.aliasID = -1;
      basemethod_Account_reqPublishBusinessHorse.args = args_Account_reqPublishBusinessHorse;
      module_Account.methods["reqPublishBusinessHorse"] = basemethod_Account_reqPublishBusinessHorse;
      module_Account.base_methods["reqPublishBusinessHorse"] = basemethod_Account_reqPublishBusinessHorse;
      module_Account.idbase_methods[basemethod_Account_reqPublishBusinessHorse.methodUtype] = basemethod_Account_reqPublishBusinessHorse;

      List<DATATYPE_BASE> args_Account_reqPublishProcreateHorse = new List<DATATYPE_BASE>();
      args_Account_reqPublishProcreateHorse.Add(id2datatypes[34]);
      Method basemethod_Account_reqPublishProcreateHorse = new Method();
      basemethod_Account_reqPublishProcreateHorse.name = "reqPublishProcreateHorse";
      basemethod_Account_reqPublishProcreateHorse.methodUtype = 7;
      basemethod_Account_reqPublishProcreateHorse.aliasID = -1;
      basemethod_Account_reqPublishProcreateHorse.args = args_Account_reqPublishProcreateHorse;
      module_Account.methods["reqPublishProcreateHorse"] = basemethod_Account_reqPublishProcreateHorse;
      module_Account.base_methods["reqPublishProcreateHorse"] = basemethod_Account_reqPublishProcreateHorse;
      module_Account.idbase_methods[basemethod_Account_reqPublishProcreateHorse.methodUtype] = basemethod_Account_reqPublishProcreateHorse;

      List<DATATYPE_BASE> args_Account_reqPurifyAttribute = new List<DATATYPE_BASE>();
      // UUID then STATE; reqSaveorCanelAttribute uses the same pair.
      args_Account_reqPurifyAttribute.Add(id2datatypes[5]);
      args_Account_reqPurifyAttribute.Add(id2datatypes[2]);
      Method basemethod_Account_reqPurifyAttribute = new Method();
      basemethod_Account_reqPurifyAttribute.name = "reqPurifyAttribute";
      basemethod_Account_reqPurifyAttribute.methodUtype = 57;
      basemethod_Account_reqPurifyAttribute.aliasID = -1;
      basemethod_Account_reqPurifyAttribute.args = args_Account_reqPurifyAttribute;
      module_Account.methods["reqPurifyAttribute"] = basemethod_Account_reqPurifyAttribute;
      module_Account.base_methods["reqPurifyAttribute"] = basemethod_Account_reqPurifyAttribute;
      module_Account.idbase_methods[basemethod_Account_reqPurifyAttribute.methodUtype] = basemethod_Account_reqPurifyAttribute;

      List<DATATYPE_BASE> args_Account_reqReadMessageNotify = new List<DATATYPE_BASE>();
      args_Account_reqReadMessageNotify.Add(id2datatypes[5]);
      Method basemethod_Account_reqReadMessageNotify = new Method();
      basemethod_Account_reqReadMessageNotify.name = "reqReadMessageNotify";
      basemethod_Account_reqReadMessageNotify.methodUtype = 62;
      basemethod_Account_reqReadMessageNotify.aliasID = -1;
      basemethod_Account_reqReadMessageNotify.args = args_Account_reqReadMessageNotify;
      module_Account.methods["reqReadMessageNotify"] = basemethod_Account_reqReadMessageNotify;
      module_Account.base_methods["reqReadMessageNotify"] = basemethod_Account_reqReadMessageNotify;
      module_Account.idbase_methods[basemethod_Account_reqReadMessageNotify.methodUtype] = basemethod_Account_reqReadMessageNotify;

      List<DATATYPE_BASE> args_Account_reqRemoveBusinessHorse = new List<DATATYPE_BASE>();
      args_Account_reqRemoveBusinessHorse.Add(id2datatypes[5]);
      Method basemethod_Account_reqRemoveBusinessHorse = new Method();
      basemethod_Account_reqRemoveBusinessHorse.name = "reqRemoveBusinessHorse";
      basemethod_Account_reqRemoveBusinessHorse.methodUtype = 5;
      basemethod_Account_reqRemoveBusinessHorse.aliasID = -1;
      basemethod_Account_reqRemoveBusinessHorse.args = args_Account_reqRemoveBusinessHorse;
      module_Account.methods["reqRemoveBusinessHorse"] = basemethod_Account_reqRemoveBusinessHorse;
      module_Account.base_methods["reqRemoveBusinessHorse"] = basemethod_Account_reqRemoveBusinessHorse;
      module_Account.idbase_methods[basemethod_Account_reqRemoveBusinessHorse.methodUtype] = basemethod_Account_reqRemoveBusinessHorse;

      List<DATATYPE_BASE> args_Account_reqRemoveProcreateHorse = new List<DATATYPE_BASE>();
      args_Account_reqRemoveProcreateHorse.Add(id2datatypes[5]);
      Method basemethod_Account_reqRemoveProcreateHorse = new Method();
      basemethod_Account_reqRemoveProcreateHorse.name = "reqRemoveProcreateHorse";
      basemethod_Account_reqRemoveProcreateHorse.methodUtype = 8;
      basemethod_Account_reqRemoveProcreateHorse.aliasID = -1;
      basemethod_Account_reqRemoveProcreateHorse.args = args_Account_reqRemoveProcreateHorse;
      module_Account.methods["reqRemoveProcreateHorse"] = basemethod_Account_reqRemoveProcreateHorse;
      module_Account.base_methods["reqRemoveProcreateHorse"] = basemethod_Account_reqRemoveProcreateHorse;
      module_Account.idbase_methods[basemethod_Account_reqRemoveProcreateHorse.methodUtype] = basemethod_Account_reqRemoveProcreateHorse;

      List<DATATYPE_BASE> args_Account_reqSaveorCanelAttribute = new List<DATATYPE_BASE>();
      args_Account_reqSaveorCanelAttribute.Add(id2datatypes[5]);
      args_Account_reqSaveorCanelAttribute.Add(id2datatypes[2]);
      Method basemethod_Account_reqSaveorCanelAttribute = new Method();
      basemethod_Account_reqSaveorCanelAttribute.name = "reqSaveorCanelAttribute";
      basemethod_Account_reqSaveorCanelAttribute.methodUtype = 58;
      basemethod_Account_reqSaveorCanelAttribute.aliasID = -1;
      basemethod_Account_reqSaveorCanelAttribute.args = args_Account_reqSaveorCanelAttribute;
      module_Account.methods["reqSaveorCanelAttribute"] = basemethod_Account_reqSaveorCanelAttribute;
      module_Account.base_methods["reqSaveorCanelAttribute"] = basemethod_Account_reqSaveorCanelAttribute;
      module_Account.idbase_methods[basemethod_Account_reqSaveorCanelAttribute.methodUtype] = basemethod_Account_reqSaveorCanelAttribute;

      List<DATATYPE_BASE> args_Account_reqSelectHorseGame = new List<DATATYPE_BASE>();
      args_Account_reqSelectHorseGame.Add(id2datatypes[5]);
      Method basemethod_Account_reqSelectHorseGame = new Method();
      basemethod_Account_reqSelectHorseGame.name = "reqSelectHorseGame";
      basemethod_Account_reqSelectHorseGame.methodUtype = 32;
      basemethod_Account_reqSelectHorseGame.aliasID = -1;
      basemethod_Account_reqSelectHorseGame.args = args_Account_reqSelectHorseGame;
      module_Account.methods["reqSelectHorseGame"] = basemethod_Account_reqSelectHorseGame;
      module_Account.base_methods["reqSelectHorseGame"] = basemethod_Account_reqSelectHorseGame;
      module_Account.idbase_methods[basemethod_Account_reqSelectHorseGame.methodUtype] = basemethod_Account_reqSelectHorseGame;


      /*-----------------------------------------------------------------------------------------*/
      //                                Obstacle
      /*-----------------------------------------------------------------------------------------*/
      ScriptModule module_Obstacle = new ScriptModule("Obstacle");
      // Obstacle is registered under id 2 and gets properties only. No methods are added and
      // useMethodDescrAlias is never set for it here.
      moduledefs["Obstacle"] = module_Obstacle;
      idmoduledefs[2] = module_Obstacle;
      Property self_Obstacle_position = new Property();
      self_Obstacle_position.name = "position";
      // position, direction and spaceID reuse utypes 40000, 40001 and 40002 and aliasIDs 1 to 3
      // from Account, so these three are defined identically in every module.
      self_Obstacle_position.properUtype = 40000;
      self_Obstacle_position.properFlags = 4;
      self_Obstacle_position.aliasID = 1;
      self_Obstacle_position.defaultVal = new Vector3();
      module_Obstacle.propertys["position"] = self_Obstacle_position;
      module_Obstacle.usePropertyDescrAlias = true;
      module_Obstacle.idpropertys[(UInt16)self_Obstacle_position.aliasID] = self_Obstacle_position;

      Property self_Obstacle_direction = new Property();
      self_Obstacle_direction.name = "direction";
      self_Obstacle_direction.properUtype = 40001;
      self_Obstacle_direction.properFlags = 4;
      self_Obstacle_direction.aliasID = 2;
      self_Obstacle_direction.defaultVal = new Vector3();
      module_Obstacle.propertys["direction"] = self_Obstacle_direction;
      module_Obstacle.usePropertyDescrAlias = true;
      module_Obstacle.idpropertys[(UInt16)self_Obstacle_direction.aliasID] = self_Obstacle_direction;

      Property self_Obstacle_spaceID = new Property();
      self_Obstacle_spaceID.name = "spaceID";
      self_Obstacle_spaceID.properUtype = 40002;
      self_Obstacle_spaceID.properFlags = 16;
      self_Obstacle_spaceID.aliasID = 3;
      self_Obstacle_spaceID.defaultVal = 0u;
      module_Obstacle.propertys["spaceID"] = self_Obstacle_spaceID;
      module_Obstacle.usePropertyDescrAlias = true;
      module_Obstacle.idpropertys[(UInt16)self_Obstacle_spaceID.aliasID] = self_Obstacle_spaceID;

      // Module-specific properties start at aliasID 4. aliasIDs restart per module, so
      // idpropertys[4] is entityNO here but give_prop in Account.
      Property self_Obstacle_entityNO = new Property();
      self_Obstacle_entityNO.name = "entityNO";
      self_Obstacle_entityNO.properUtype = 40;
      self_Obstacle_entityNO.properFlags = 4;
      self_Obstacle_entityNO.aliasID = 4;
      // UInt32 zero default, with the same empty-catch pattern as Account's numeric defaults.
      try{self_Obstacle_entityNO.defaultVal = UInt32.Parse("0");}catch (Exception){}
      module_Obstacle.propertys["entityNO"] = self_Obstacle_entityNO;
      module_Obstacle.usePropertyDescrAlias = true;
      module_Obstacle.idpropertys[(UInt16)self_Obstacle_entityNO.aliasID] = self_Obstacle_entityNO;

      Property self_Obstacle_modelScale = new Property();
      self_Obstacle_modelScale.name = "modelScale";
      // Same name and default as Account's modelScale, but utype 31 instead of 24.
      self_Obstacle_modelScale.properUtype = 31;
      self_Obstacle_modelScale.properFlags = 4;
      self_Obstacle_modelScale.aliasID = 5;
      try{self_Obstacle_modelScale.defaultVal = Byte.Parse("30");}catch (Exception){}
      module_Obstacle.propertys["modelScale"] = self_Obstacle_modelScale;
      module_Obstacle.usePropertyDescrAlias = true;
      module_Obstacle.idpropertys[(UInt16)self_Obstacle_modelScale.aliasID] = self_Obstacle_modelScale;

      Property self_Obstacle_name = new Property();
      self_Obstacle_name.name = "name";
      self_Obstacle_name.properUtype = 32;
      self_Obstacle_name.properFlags = 4;
      self_Obstacle_name.aliasID = 6;
      self_Obstacle_name.defaultVal = "";
      module_Obstacle.propertys["name"] = self_Obstacle_name;
      module_Obstacle.usePropertyDescrAlias = true;
      module_Obstacle.idpropertys[(UInt16)self_Obstacle_name.aliasID] = self_Obstacle_name;

      Property self_Obstacle_uid = new Property();
      self_Obstacle_uid.name = "uid";
      self_Obstacle_uid.properUtype = 33;
      self_Obstacle_uid.properFlags = 4;
      self_Obstacle_uid.aliasID = 7;
      try{self_Obstacle_uid.defaultVal = UInt32.Parse("0");}catch (Exception){}
      module_Obstacle.propertys["uid"] = self_Obstacle_uid;
      module_Obstacle.usePropertyDescrAlias = true;
      module_Obstacle.idpropertys[(UInt16)self_Obstacle_uid.aliasID] = self_Obstacle_uid;

      /*-----------------------------------------------------------------------------------------*/
      //                                Horse
      /*-----------------------------------------------------------------------------------------*/
      ScriptModule module_Horse = new ScriptModule("Horse");
      // Horse, id 3, is the only module here with a cell method as well as self_ and base methods.
      moduledefs["Horse"] = module_Horse;
      idmoduledefs[3] = module_Horse;
      Property self_Horse_position = new Property();
      self_Horse_position.name = "position";
      self_Horse_position.properUtype = 40000;
      self_Horse_position.properFlags = 4;
      self_Horse_position.aliasID = 1;
      self_Horse_position.defaultVal = new Vector3();
      module_Horse.propertys["position"] = self_Horse_position;
      module_Horse.usePropertyDescrAlias = true;
      module_Horse.idpropertys[(UInt16)self_Horse_position.aliasID] = self_Horse_position;

      Property self_Horse_direction = new Property();
      self_Horse_direction.name = "direction";
      self_Horse_direction.properUtype = 40001;
      self_Horse_direction.properFlags = 4;
      self_Horse_direction.aliasID = 2;
      self_Horse_direction.defaultVal = new Vector3();
      module_Horse.propertys["direction"] = self_Horse_direction;
      module_Horse.usePropertyDescrAlias = true;
      module_Horse.idpropertys[(UInt16)self_Horse_direction.aliasID] = self_Horse_direction;

      Property self_Horse_spaceID = new Property();
      self_Horse_spaceID.name = "spaceID";
      self_Horse_spaceID.properUtype = 40002;
      self_Horse_spaceID.properFlags = 16;
      self_Horse_spaceID.aliasID = 3;
      self_Horse_spaceID.defaultVal = 0u;
      module_Horse.propertys["spaceID"] = self_Horse_spaceID;
      module_Horse.usePropertyDescrAlias = true;
      module_Horse.idpropertys[(UInt16)self_Horse_spaceID.aliasID] = self_Horse_spaceID;

      Property self_Horse_entityNO = new Property();
      self_Horse_entityNO.name = "entityNO";
      // Horse's entityNO has utype 58 against Obstacle's 40: same name and aliasID, different
      // utype.
      self_Horse_entityNO.properUtype = 58;
      self_Horse_entityNO.properFlags = 4;
      self_Horse_entityNO.aliasID = 4;
      try{self_Horse_entityNO.defaultVal = UInt32.Parse("0");}catch (Exception){}
      module_Horse.propertys["entityNO"] = self_Horse_entityNO;
      module_Horse.usePropertyDescrAlias = true;
      module_Horse.idpropertys[(UInt16)self_Horse_entityNO.aliasID] = self_Horse_entityNO;

      Property self_Horse_modelScale = new Property();
      self_Horse_modelScale.name = "modelScale";
      self_Horse_modelScale.properUtype = 49;
      self_Horse_modelScale.properFlags = 4;
      self_Horse_modelScale.aliasID = 5;
      try{self_Horse_modelScale.defaultVal = Byte.Parse("30");}catch (Exception){}
      module_Horse.propertys["modelScale"] = self_Horse_modelScale;
      module_Horse.usePropertyDescrAlias = true;
      module_Horse.idpropertys[(UInt16)self_Horse_modelScale.aliasID] = self_Horse_modelScale;

      Property self_Horse_name = new Property();
      self_Horse_name.name = "name";
      self_Horse_name.properUtype = 50;
      self_Horse_name.properFlags = 4;
      self_Horse_name.aliasID = 6;
      self_Horse_name.defaultVal = "";
      module_Horse.propertys["name"] = self_Horse_name;
      module_Horse.usePropertyDescrAlias = true;
      module_Horse.idpropertys[(UInt16)self_Horse_name.aliasID] = self_Horse_name;

      Property self_Horse_uid = new Property();
      self_Horse_uid.name = "uid";
      self_Horse_uid.properUtype = 51;
      self_Horse_uid.properFlags = 4;
      self_Horse_uid.aliasID = 7;
      try{self_Horse_uid.defaultVal = UInt32.Parse("0");}catch (Exception){}
      module_Horse.propertys["uid"] = self_Horse_uid;
      module_Horse.usePropertyDescrAlias = true;
      module_Horse.idpropertys[(UInt16)self_Horse_uid.aliasID] = self_Horse_uid;

      // onJump takes no arguments. Horse's method aliasIDs restart at 1, so idmethods[1] means
      // onJump here and addProcreateHorse in Account.
      List<DATATYPE_BASE> args_Horse_onJump = new List<DATATYPE_BASE>();
      Method self_Horse_onJump = new Method();
      self_Horse_onJump.name = "onJump";
      self_Horse_onJump.methodUtype = 98;
      self_Horse_onJump.aliasID = 1;
      self_Horse_onJump.args = args_Horse_onJump;
      module_Horse.methods["onJump"] = self_Horse_onJump;
      module_Horse.useMethodDescrAlias = true;
      module_Horse.idmethods[(UInt16)self_Horse_onJump.aliasID] = self_Horse_onJump;

      List<DATATYPE_BASE> args_Horse_onReqEnterHorseGame = new List<DATATYPE_BASE>();
      // onReqEnterHorseGame and onReqLeaveHorseGame each take one STATE argument.
      args_Horse_onReqEnterHorseGame.Add(id2datatypes[2]);
      Method self_Horse_onReqEnterHorseGame = new Method();
      self_Horse_onReqEnterHorseGame.name = "onReqEnterHorseGame";
      self_Horse_onReqEnterHorseGame.methodUtype = 99;
      self_Horse_onReqEnterHorseGame.aliasID = 2;
      self_Horse_onReqEnterHorseGame.args = args_Horse_onReqEnterHorseGame;
      module_Horse.methods["onReqEnterHorseGame"] = self_Horse_onReqEnterHorseGame;
      module_Horse.useMethodDescrAlias = true;
      module_Horse.idmethods[(UInt16)self_Horse_onReqEnterHorseGame.aliasID] = self_Horse_onReqEnterHorseGame;

      List<DATATYPE_BASE> args_Horse_onReqLeaveHorseGame = new List<DATATYPE_BASE>();
      args_Horse_onReqLeaveHorseGame.Add(id2datatypes[2]);
      Method self_Horse_onReqLeaveHorseGame = new Method();
      self_Horse_onReqLeaveHorseGame.name = "onReqLeaveHorseGame";
      self_Horse_onReqLeaveHorseGame.methodUtype = 100;
      self_Horse_onReqLeaveHorseGame.aliasID = 3;
      self_Horse_onReqLeaveHorseGame.args = args_Horse_onReqLeaveHorseGame;
      module_Horse.methods["onReqLeaveHorseGame"] = self_Horse_onReqLeaveHorseGame;
      module_Horse.useMethodDescrAlias = true;
      module_Horse.idmethods[(UInt16)self_Horse_onReqLeaveHorseGame.aliasID] = self_Horse_onReqLeaveHorseGame;

      // Keyed by utype 94 in idbase_methods; its single STATE argument matches
      // onReqEnterHorseGame.
      List<DATATYPE_BASE> args_Horse_reqEnterHorseGame = new List<DATATYPE_BASE>();
      args_Horse_reqEnterHorseGame.Add(id2datatypes[2]);
      Method basemethod_Horse_reqEnterHorseGame = new Method();
      basemethod_Horse_reqEnterHorseGame.name = "reqEnterHorseGame";
      basemethod_Horse_reqEnterHorseGame.methodUtype = 94;
      basemethod_Horse_reqEnterHorseGame.aliasID = -1;
      basemethod_Horse_reqEnterHorseGame.args = args_Horse_reqEnterHorseGame;
      module_Horse.methods["reqEnterHorseGame"] = basemethod_Horse_reqEnterHorseGame;
      module_Horse.base_methods["reqEnterHorseGame"] = basemethod_Horse_reqEnterHorseGame;
      module_Horse.idbase_methods[basemethod_Horse_reqEnterHorseGame.methodUtype] = basemethod_Horse_reqEnterHorseGame;

      // Takes no arguments, while onReqLeaveHorseGame above takes one STATE.
      List<DATATYPE_BASE> args_Horse_reqLeaveHorseGame = new List<DATATYPE_BASE>();
      Method basemethod_Horse_reqLeaveHorseGame = new Method();
      basemethod_Horse_reqLeaveHorseGame.name = "reqLeaveHorseGame";
      basemethod_Horse_reqLeaveHorseGame.methodUtype = 95;
      basemethod_Horse_reqLeaveHorseGame.aliasID = -1;
      basemethod_Horse_reqLeaveHorseGame.args = args_Horse_reqLeaveHorseGame;
      module_Horse.methods["reqLeaveHorseGame"] = basemethod_Horse_reqLeaveHorseGame;
      module_Horse.base_methods["reqLeaveHorseGame"] = basemethod_Horse_reqLeaveHorseGame;
      module_Horse.idbase_methods[basemethod_Horse_reqLeaveHorseGame.methodUtype] = basemethod_Horse_reqLeaveHorseGame;

      // The only cell method in this file. It has the same -1 aliasID as the base methods but is
      // registered in cell_methods and idcell_methods instead of the base tables.
      List<DATATYPE_BASE> args_Horse_jump = new List<DATATYPE_BASE>();
      Method cellmethod_Horse_jump = new Method();
      cellmethod_Horse_jump.name = "jump";
      cellmethod_Horse_jump.methodUtype = 92;
      cellmethod_Horse_jump.aliasID = -1;
      cellmethod_Horse_jump.args = args_Horse_jump;
      module_Horse.methods["jump"] = cellmethod_Horse_jump;
      module_Horse.cell_methods["jump"] = cellmethod_Horse_jump;
      // Keyed by methodUtype 92, following the same rule as idbase_methods.
      module_Horse.idcell_methods[cellmethod_Horse_jump.methodUtype] = cellmethod_Horse_jump;
    }
	}

}
