/*
 * Tracks one field's value through load, edit, save, commit and rollback as a small state machine.
 * FieldStateData holds three state markers and three value slots. FieldStateManager picks a
 * handler from the field's CurrentState, and that handler moves the markers and the values between
 * slots. A field is normally loaded (all markers Commited), edited into the buffer slot
 * (Modified), saved into the saved slot (Uncommited) and committed into slot 0 (Commited). Commit
 * and Rollback on a Modified field are passed to the handler of PendingState, so their result
 * depends on the step that came before the edit.
 */
namespace Galdezo.NObject
{
	/// <summary>
	/// 字段状态处理基类
	/// </summary>
	internal class StateHandlerBase
	{
		public StateHandlerBase()
		{
		}

		/// <summary>
		/// Lets a field edit mark its owning object as modified; a field with no object is edited
		/// without any notice.
		/// </summary>
		protected internal void DoObjectModify(DataObject dataObject)
		{
			if(dataObject != null)
			{
				dataObject.NotifyModified();
			}
		}

		public virtual bool Commit(FieldStateData State)
		{
			return DoError("Commit");
		}

		/// <summary>
		/// Ignores the operation name and returns false, which is the result of every operation
		/// that a handler does not override.
		/// </summary>
		protected internal bool DoError(string operation)
		{
			return false;
		}

		public virtual bool Load(FieldStateData State)
		{
			return DoError("Load");
		}

		/// <summary>
		/// Used by every handler that does not override it: the field becomes Modified whatever its
		/// state was, and its object is told. PendingState is kept, so a later Save, Commit or
		/// Rollback knows where the edit started.
		/// </summary>
		public virtual bool Modify(FieldStateData State)
		{
			State.CurrentState = FieldState.Modified;
			DoObjectModify(State.Field.DataObject);
			return true;
		}

		public virtual bool Reset(FieldStateData State)
		{
			return DoError("Reset");
		}

		public virtual bool Rollback(FieldStateData State)
		{
			return DoError("Rollback");
		}

		public virtual bool Save(FieldStateData State)
		{
			return DoError("Save");
		}

		protected internal int ValueIndex(FieldState state)
		{
			return FieldStateManager.ValueIndex(state);
		}

		protected internal int ValueIndex(FieldStateData State)
		{
			return ValueIndex(State.CurrentState);
		}
	}

	internal class SavedStateHandler : StateHandlerBase
	{
		public SavedStateHandler()
		{
		}
	}

	internal class NewStateHandler : SavedStateHandler
	{
		public NewStateHandler()
		{
		}

		/// <summary>
		/// Handler of Commited: there is nothing unsaved to discard, so Reset succeeds without
		/// change.
		/// </summary>
		public override bool Reset(FieldStateData stateData)
		{
			return true;
		}
	}

	internal class UncommitedStateHandler : StateHandlerBase
	{
		public UncommitedStateHandler()
		{
		}

		/// <summary>
		/// Handler of Modified: an edit has no commit of its own, so the handler of the state it
		/// started from decides the result.
		/// </summary>
		public override bool Commit(FieldStateData stateData)
		{
			return FieldStateManager.Instance.GetHandler(stateData.PendingState).Commit(stateData);
		}

		/// <summary>
		/// Further edits of a Modified field only overwrite the buffer slot in setValue; the object
		/// was already told on the first edit.
		/// </summary>
		public override bool Modify(FieldStateData stateData)
		{
			return true;
		}

		/// <summary>
		/// Discards the unsaved edit and returns to the state it started from, e.g. Uncommited
		/// after an edit of a saved value.
		/// </summary>
		public override bool Reset(FieldStateData stateData)
		{
			stateData[ValueIndex(stateData)] = null;
			stateData.CurrentState = stateData.PendingState;
			return true;
		}

		public override bool Rollback(FieldStateData stateData)
		{
			return FieldStateManager.Instance.GetHandler(stateData.PendingState).Rollback(stateData);
		}

		/// <summary>
		/// Moves the edit from the buffer slot into the saved slot. The copy has to come before
		/// slot 2 is cleared, and ValueIndex(stateData) still names slot 2 because CurrentState
		/// changes last.
		/// </summary>
		public override bool Save(FieldStateData stateData)
		{
			stateData[ValueIndex(FieldState.Uncommited)] = stateData[ValueIndex(stateData)];
			stateData[ValueIndex(stateData)] = null;
			stateData.PendingState = FieldState.Uncommited;
			stateData.CurrentState = stateData.PendingState;
			return true;
		}
	}

	internal class CommitedStateHandler : StateHandlerBase
	{
		public CommitedStateHandler()
		{
		}

		/// <summary>
		/// Handler of New: the markers all become Commited, while the slots are not touched;
		/// getValue reads slot 0 from now on.
		/// </summary>
		public override bool Load(FieldStateData stateData)
		{
			stateData.CommitedState = FieldState.Commited;
			stateData.PendingState = stateData.CommitedState;
			stateData.CurrentState = stateData.PendingState;
			return true;
		}
	}

	internal class ModifiedStateHandler : SavedStateHandler
	{
		public ModifiedStateHandler()
		{
		}

		/// <summary>
		/// Reached on an Uncommited field, or passed on from a Modified field whose PendingState is
		/// Uncommited. In that second case the buffered edit in slot 2 is dropped, and the saved
		/// value becomes the committed one.
		/// </summary>
		public override bool Commit(FieldStateData stateData)
		{
			stateData[ValueIndex(FieldState.Commited)] = stateData[ValueIndex(FieldState.Uncommited)];
			stateData[ValueIndex(FieldState.Uncommited)] = null;
			stateData[ValueIndex(stateData)] = null;
			stateData.CommitedState = FieldState.Commited;
			stateData.PendingState = stateData.CommitedState;
			stateData.CurrentState = stateData.PendingState;
			return true;
		}

		/// <summary>
		/// Reset of a saved field keeps the saved value; only Rollback discards it.
		/// </summary>
		public override bool Reset(FieldStateData stateData)
		{
			return true;
		}

		/// <summary>
		/// Drops both the saved value and any buffered edit and returns to CommitedState. Slot 0 is
		/// left as it was, so the loaded or committed value reappears.
		/// </summary>
		public override bool Rollback(FieldStateData stateData)
		{
			stateData[ValueIndex(FieldState.Uncommited)] = null;
			stateData[ValueIndex(FieldState.Modified)] = null;
			stateData.PendingState = stateData.CommitedState;
			stateData.CurrentState = stateData.PendingState;
			return true;
		}
	}

	/// <summary>
	/// 字段状态数据
	/// </summary>
	internal partial class FieldStateData
	{
		/// <summary>
		/// Owning field, used to reach its object when an edit is reported.
		/// </summary>
		internal DataField Field;
		/// <summary>
		/// CommitedState is the last committed state. PendingState is where the next Commit or
		/// Rollback starts from. CurrentState picks both the handler and the value slot.
		/// </summary>
		internal FieldState CommitedState;
		internal FieldState PendingState;
		internal FieldState CurrentState;
		internal object CurrentValue;
		internal object SavedValue;
		internal object ValueBuffer;

		/// <summary>
		/// A new field starts with every marker New, so getValue reads slot 0, which stays null
		/// until a value is stored there.
		/// </summary>
		public FieldStateData(DataField dataField)
		{
			CommitedState = FieldState.New;
			PendingState = FieldState.New;
			CurrentState = FieldState.New;
			Field = dataField;
		}

		/// <summary>
		/// The value slots: 0 = CurrentValue (committed or loaded), 1 = SavedValue (saved, not yet committed), 2 = ValueBuffer (unsaved edit)
		/// </summary>
		internal object this[int index]
		{
			get
			{
				switch(index)
				{
					case 0:
						return CurrentValue;
					case 1:
						return SavedValue;
					case 2:
						return ValueBuffer;
					default:
						throw new System.IndexOutOfRangeException();
				}
			}
			set
			{
				switch(index)
				{
					case 0:
						CurrentValue = value;
						break;
					case 1:
						SavedValue = value;
						break;
					case 2:
						ValueBuffer = value;
						break;
					default:
						throw new System.IndexOutOfRangeException();
				}
			}
		}
	}

	/// <summary>
	/// 字段状态管理器
	/// </summary>
	internal partial class FieldStateManager
	{
		internal StateHandlerBase[] Handlers;

		public FieldStateManager()
		{
			// One handler for each FieldState value from 0 to 3; a value outside that range makes
			// GetHandler throw IndexOutOfRangeException.
			Handlers = new StateHandlerBase[4];
			Handlers[(int)FieldState.New] = new CommitedStateHandler();
			Handlers[(int)FieldState.Uncommited] = new ModifiedStateHandler();
			Handlers[(int)FieldState.Modified] = new UncommitedStateHandler();
			Handlers[(int)FieldState.Commited] = new NewStateHandler();
		}

		/// <summary>
		/// The handler of a state: Handlers is indexed by the state's value
		/// (New: CommitedStateHandler, Uncommited: ModifiedStateHandler, Modified: UncommitedStateHandler, Commited: NewStateHandler)
		/// </summary>
		internal StateHandlerBase GetHandler(FieldState state)
		{
			return Handlers[(int)state];
		}

		private StateHandlerBase GetHandler(FieldStateData stateData)
		{
			return GetHandler(stateData.CurrentState);
		}

		public static bool Commit(FieldStateData stateData)
		{
			return Instance.GetHandler(stateData).Commit(stateData);
		}

		/// <summary>
		/// Reads the slot of the current state, e.g. the buffer slot while the field is Modified,
		/// so an unsaved edit is visible at once.
		/// </summary>
		public static object getValue(FieldStateData stateData)
		{
			return stateData[ValueIndex(stateData.CurrentState)];
		}

		public static bool Load(FieldStateData stateData)
		{
			return Instance.GetHandler(stateData).Load(stateData);
		}

		public static bool Modify(FieldStateData stateData)
		{
			return Instance.GetHandler(stateData).Modify(stateData);
		}

		public static bool Reset(FieldStateData stateData)
		{
			return Instance.GetHandler(stateData).Reset(stateData);
		}

		public static bool Rollback(FieldStateData stateData)
		{
			return Instance.GetHandler(stateData).Rollback(stateData);
		}

		public static bool Save(FieldStateData stateData)
		{
			return Instance.GetHandler(stateData).Save(stateData);
		}

		/// <summary>
		/// The value is stored only when Modify succeeds. Every handler here returns true from
		/// Modify, so each setValue writes slot 2 and leaves the field Modified.
		/// </summary>
		public static void setValue(FieldStateData stateData, object Value)
		{
			if(Instance.GetHandler(stateData).Modify(stateData))
			{
				stateData[ValueIndex(FieldState.Modified)] = Value;
			}
		}

		/// <summary>
		/// Example: Commited is 3, and 3 % 3 = 0, so a committed field and a new one both use
		/// CurrentValue.
		/// </summary>
		protected internal static int ValueIndex(FieldState stateEnum)
		{
			return (byte)stateEnum % 3;
		}

		public static readonly FieldStateManager Instance = new FieldStateManager();
	}
}
