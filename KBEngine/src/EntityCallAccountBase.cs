/*
 * Gives client code typed methods for calling Account on the server; the base-side class has one
 * method per remote call and the cell-side class has none. Every method follows the same steps:
 * newCall with the method name and 0 returns a Bundle, a null Bundle ends the call silently, the
 * arguments are written into that Bundle in parameter order, and sendCall(null) sends it. No
 * argument is checked or changed on the client, so values reach the server exactly as passed.
 */
namespace KBEngine
{
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Calls to the base part of Account on the server, one method for each base method EntityDef registers;
	/// each writes the method utype and its arguments in definition order.
	/// </summary>
	public class EntityBaseEntityCall_AccountBase : EntityCall
	{
		/// <summary>
		/// Marks this call object as targeting the base part; the id and name are passed to
		/// EntityCall unchanged.
		/// </summary>
		public EntityBaseEntityCall_AccountBase(Int32 eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_BASE;
		}

		public void reqActivity(UInt32 arg1, string arg2)
		{
			// If newCall yields null, the method returns without writing arguments or calling
			// sendCall, so the caller gets no signal that nothing was sent.
			Bundle pBundle = newCall("reqActivity", 0);
			if(null == pBundle)
				return;

			// The write widths must equal the server's parameter types: here a 32-bit unsigned
			// value, then a Unicode string.
			pBundle.writeUint32(arg1);
			pBundle.writeUnicode(arg2);
			sendCall(null);
		}

		public void reqAddPurifyProp(UInt32 arg1)
		{
			Bundle pBundle = newCall("reqAddPurifyProp", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint32(arg1);
			sendCall(null);
		}

		public void reqAddVbc(UInt32 arg1, Byte arg2)
		{
			Bundle pBundle = newCall("reqAddVbc", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint32(arg1);
			pBundle.writeUint8(arg2);
			sendCall(null);
		}

		public void reqAddVirtualVbc(UInt32 arg1)
		{
			Bundle pBundle = newCall("reqAddVirtualVbc", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint32(arg1);
			sendCall(null);
		}

		/// <summary>
		/// Unlike the UInt32 arguments elsewhere in this class, arg1 is written as a signed Int32,
		/// so negative values keep their sign.
		/// </summary>
		public void reqBuildBusinessHorse(Int32 arg1)
		{
			Bundle pBundle = newCall("reqBuildBusinessHorse", 0);
			if(null == pBundle)
				return;

			pBundle.writeInt32(arg1);
			sendCall(null);
		}

		public void reqBuildSpecialBusinessHorse(Byte arg1, Byte arg2, UInt32 arg3)
		{
			Bundle pBundle = newCall("reqBuildSpecialBusinessHorse", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint8(arg1);
			pBundle.writeUint8(arg2);
			pBundle.writeUint32(arg3);
			sendCall(null);
		}

		public void reqBuildTestBusinessHorse(Byte arg1)
		{
			Bundle pBundle = newCall("reqBuildTestBusinessHorse", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint8(arg1);
			sendCall(null);
		}

		public void reqBuyBusinessHorse(UInt64 arg1)
		{
			Bundle pBundle = newCall("reqBuyBusinessHorse", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint64(arg1);
			sendCall(null);
		}

		/// <summary>
		/// Writes a UInt64 followed by two Vector3 values through writeVector3; passing arg2 and
		/// arg3 swapped would still send, but the server would receive them reversed.
		/// </summary>
		public void reqCreateHorse(UInt64 arg1, Vector3 arg2, Vector3 arg3)
		{
			Bundle pBundle = newCall("reqCreateHorse", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint64(arg1);
			pBundle.writeVector3(arg2);
			pBundle.writeVector3(arg3);
			sendCall(null);
		}

		public void reqFindProcreateHorseInfo(string arg1)
		{
			Bundle pBundle = newCall("reqFindProcreateHorseInfo", 0);
			if(null == pBundle)
				return;

			pBundle.writeUnicode(arg1);
			sendCall(null);
		}

		public void reqFindTradeHorseInfo(string arg1)
		{
			Bundle pBundle = newCall("reqFindTradeHorseInfo", 0);
			if(null == pBundle)
				return;

			pBundle.writeUnicode(arg1);
			sendCall(null);
		}

		/// <summary>
		/// The two single-byte arguments are written in order, so arg1 = 1 and arg2 = 10 add the
		/// bytes 1 and 10, in that order.
		/// </summary>
		public void reqGetBusinessHorseInfo(Byte arg1, Byte arg2)
		{
			Bundle pBundle = newCall("reqGetBusinessHorseInfo", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint8(arg1);
			pBundle.writeUint8(arg2);
			sendCall(null);
		}

		/// <summary>
		/// Calls without parameters still go through newCall and sendCall, sending only what
		/// newCall placed in the Bundle.
		/// </summary>
		public void reqGetBusinessHorseList()
		{
			Bundle pBundle = newCall("reqGetBusinessHorseList", 0);
			if(null == pBundle)
				return;

			sendCall(null);
		}

		public void reqGetNewProcreateHorseList()
		{
			Bundle pBundle = newCall("reqGetNewProcreateHorseList", 0);
			if(null == pBundle)
				return;

			sendCall(null);
		}

		public void reqGetProcreateHorseInfo(Byte arg1, Byte arg2)
		{
			Bundle pBundle = newCall("reqGetProcreateHorseInfo", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint8(arg1);
			pBundle.writeUint8(arg2);
			sendCall(null);
		}

		public void reqGetSingleBusinessHorseInfo(UInt64 arg1)
		{
			Bundle pBundle = newCall("reqGetSingleBusinessHorseInfo", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint64(arg1);
			sendCall(null);
		}

		public void reqGetSingleProcreateHorseInfo(UInt64 arg1)
		{
			Bundle pBundle = newCall("reqGetSingleProcreateHorseInfo", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint64(arg1);
			sendCall(null);
		}

		public void reqGetSingleTradeHorseInfo(UInt64 arg1)
		{
			Bundle pBundle = newCall("reqGetSingleTradeHorseInfo", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint64(arg1);
			sendCall(null);
		}

		public void reqGetTaskIdList()
		{
			Bundle pBundle = newCall("reqGetTaskIdList", 0);
			if(null == pBundle)
				return;

			sendCall(null);
		}

		public void reqGetTaskReward(UInt32 arg1)
		{
			Bundle pBundle = newCall("reqGetTaskReward", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint32(arg1);
			sendCall(null);
		}

		public void reqHorseList()
		{
			Bundle pBundle = newCall("reqHorseList", 0);
			if(null == pBundle)
				return;

			sendCall(null);
		}

		/// <summary>
		/// This call takes seven arguments: four unsigned bytes, one signed byte through writeInt8,
		/// then two Unicode strings. The parameter order is the wire order, so the arguments must
		/// not be reordered.
		/// </summary>
		public void reqHorseSort(Byte arg1, Byte arg2, Byte arg3, Byte arg4, SByte arg5, string arg6, string arg7)
		{
			Bundle pBundle = newCall("reqHorseSort", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint8(arg1);
			pBundle.writeUint8(arg2);
			pBundle.writeUint8(arg3);
			pBundle.writeUint8(arg4);
			pBundle.writeInt8(arg5);
			pBundle.writeUnicode(arg6);
			pBundle.writeUnicode(arg7);
			sendCall(null);
		}

		public void reqMessageNotifyList()
		{
			Bundle pBundle = newCall("reqMessageNotifyList", 0);
			if(null == pBundle)
				return;

			sendCall(null);
		}

		public void reqModifyNickName(string arg1)
		{
			Bundle pBundle = newCall("reqModifyNickName", 0);
			if(null == pBundle)
				return;

			pBundle.writeUnicode(arg1);
			sendCall(null);
		}

		/// <summary>
		/// Writes two 64-bit values, then one byte; because the two UInt64 arguments share a type,
		/// passing them swapped compiles and sends without error.
		/// </summary>
		public void reqProcreateHorse(UInt64 arg1, UInt64 arg2, Byte arg3)
		{
			Bundle pBundle = newCall("reqProcreateHorse", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint64(arg1);
			pBundle.writeUint64(arg2);
			pBundle.writeUint8(arg3);
			sendCall(null);
		}

		/// <summary>
		/// The COMMIT_HORSE_INFO argument is written by the serializer stored at key 34 of
		/// EntityDef.id2datatypes. If that entry holds a different type, the cast throws after
		/// newCall but before sendCall, so the call is not sent.
		/// </summary>
		public void reqPublishBusinessHorse(COMMIT_HORSE_INFO arg1)
		{
			Bundle pBundle = newCall("reqPublishBusinessHorse", 0);
			if(null == pBundle)
				return;

			((DATATYPE_COMMIT_HORSE_INFO)EntityDef.id2datatypes[34]).addToStreamEx(pBundle, arg1);
			sendCall(null);
		}

		/// <summary>
		/// Uses the same serializer and key as reqPublishBusinessHorse, so both calls send an
		/// identical argument layout under different method names.
		/// </summary>
		public void reqPublishProcreateHorse(COMMIT_HORSE_INFO arg1)
		{
			Bundle pBundle = newCall("reqPublishProcreateHorse", 0);
			if(null == pBundle)
				return;

			((DATATYPE_COMMIT_HORSE_INFO)EntityDef.id2datatypes[34]).addToStreamEx(pBundle, arg1);
			sendCall(null);
		}

		public void reqPurifyAttribute(UInt64 arg1, Byte arg2)
		{
			Bundle pBundle = newCall("reqPurifyAttribute", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint64(arg1);
			pBundle.writeUint8(arg2);
			sendCall(null);
		}

		public void reqReadMessageNotify(UInt64 arg1)
		{
			Bundle pBundle = newCall("reqReadMessageNotify", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint64(arg1);
			sendCall(null);
		}

		public void reqRemoveBusinessHorse(UInt64 arg1)
		{
			Bundle pBundle = newCall("reqRemoveBusinessHorse", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint64(arg1);
			sendCall(null);
		}

		public void reqRemoveProcreateHorse(UInt64 arg1)
		{
			Bundle pBundle = newCall("reqRemoveProcreateHorse", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint64(arg1);
			sendCall(null);
		}

		public void reqSaveorCanelAttribute(UInt64 arg1, Byte arg2)
		{
			Bundle pBundle = newCall("reqSaveorCanelAttribute", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint64(arg1);
			pBundle.writeUint8(arg2);
			sendCall(null);
		}

		public void reqSelectHorseGame(UInt64 arg1)
		{
			Bundle pBundle = newCall("reqSelectHorseGame", 0);
			if(null == pBundle)
				return;

			pBundle.writeUint64(arg1);
			sendCall(null);
		}
	}

	/// <summary>
	/// Calls to the cell part of Account on the server. EntityDef registers no cell methods for it.
	/// </summary>
	public class EntityCellEntityCall_AccountBase : EntityCall
	{
		/// <summary>
		/// Sets the target to the cell part; with no methods declared, this object only carries the
		/// id, the name and the call type.
		/// </summary>
		public EntityCellEntityCall_AccountBase(Int32 eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_CELL;
		}

	}
}
