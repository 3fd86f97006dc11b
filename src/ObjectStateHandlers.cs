/*
 * Tracks a data object through load, edit, save, delete, commit and rollback, and hands each real
 * step to one of the object's Internal methods. ObjectStateData keeps three state markers.
 * ObjectStateManager picks a handler from CurrentState; the handler calls the object and then
 * moves the markers. A loaded object is Commited; an edit makes it Modified, Save makes it
 * Uncommited, and Commit brings it back to Commited. Commit, Delete and Rollback on a Modified
 * object, and Commit and Rollback on a Deleted one, are passed to the handler of PendingState.
 */
namespace Galdezo.NObject
{
	/// <summary>
	/// 对象状态基类
	/// </summary>
	internal class ObjectStateBase
	{
		public ObjectStateBase()
		{
		}

		/// <summary>
		/// Each Do method calls one Internal method of the object; the handlers call them before
		/// they change any marker.
		/// </summary>
		protected internal void DoInternalCommit(ObjectStateData State)
		{
			State.DataObject.InternalCommit();
		}

		protected internal void DoInternalDelete(ObjectStateData State)
		{
			State.DataObject.InternalDelete();
		}

		protected internal void DoInternalLoad(ObjectStateData State)
		{
			State.DataObject.InternalLoad();
		}

		protected internal void DoInternalReset(ObjectStateData State)
		{
			State.DataObject.InternalReset();
		}

		protected internal void DoInternalRollback(ObjectStateData State)
		{
			State.DataObject.InternalRollback();
		}

		protected internal void DoInternalSave(ObjectStateData State)
		{
			State.DataObject.InternalSave();
		}
	}

	/// <summary>
	/// 对象状态处理基类
	/// </summary>
	internal class ObjectStateHandlerBase : ObjectStateBase
	{
		public ObjectStateHandlerBase()
		{
		}

		public virtual bool Commit(ObjectStateData State)
		{
			return DoError("Commit");
		}

		public virtual bool Delete(ObjectStateData State)
		{
			return DoError("Delete");
		}

		/// <summary>
		/// Ignores the operation name: an operation that a handler does not override fails with
		/// false and leaves the markers unchanged.
		/// </summary>
		protected internal bool DoError(string operation)
		{
			return false;
		}

		public virtual bool Load(ObjectStateData State)
		{
			return DoError("Load");
		}

		public virtual bool Modify(ObjectStateData State)
		{
			return DoError("Modify");
		}

		public virtual bool Reset(ObjectStateData State)
		{
			return DoError("Reset");
		}

		public virtual bool Rollback(ObjectStateData State)
		{
			return DoError("Rollback");
		}

		public virtual bool Save(ObjectStateData State)
		{
			return DoError("Save");
		}
	}

	internal class ModifiedObjectStateHandler : ObjectStateHandlerBase
	{
		public ModifiedObjectStateHandler()
		{
		}

		/// <summary>
		/// Used by the handlers of Commited and Uncommited: the object becomes Modified and keeps
		/// its PendingState, so a later Save, Reset or Rollback knows where the edit started.
		/// </summary>
		public override bool Modify(ObjectStateData State)
		{
			State.CurrentState = ObjectState.Modified;
			return true;
		}
	}

	internal class DeleteObjectStateHandler : ModifiedObjectStateHandler
	{
		public DeleteObjectStateHandler()
		{
		}

		/// <summary>
		/// Delete of a Commited object. PendingState becomes Uncommited, so Commit or Rollback on
		/// the Deleted object reach the handler of Uncommited, which either commits the delete or
		/// restores Commited.
		/// </summary>
		public override bool Delete(ObjectStateData State)
		{
			DoInternalDelete(State);
			State.PendingState = ObjectState.Uncommited;
			State.CurrentState = ObjectState.Deleted;
			return true;
		}

		/// <summary>
		/// Reset of a Commited object has nothing to undo.
		/// </summary>
		public override bool Reset(ObjectStateData State)
		{
			return true;
		}
	}

	internal class UncommitedObjectStateHandler : ObjectStateHandlerBase
	{
		public UncommitedObjectStateHandler()
		{
		}

		/// <summary>
		/// Handler of Deleted: Commit and Rollback go to the handler of PendingState, which is
		/// Uncommited after a delete.
		/// </summary>
		public override bool Commit(ObjectStateData stateData)
		{
			return ObjectStateManager.Instance.GetHandler(stateData.PendingState).Commit(stateData);
		}

		public override bool Rollback(ObjectStateData stateData)
		{
			return ObjectStateManager.Instance.GetHandler(stateData.PendingState).Rollback(stateData);
		}
	}

	internal class NewObjectStateHandler : ObjectStateHandlerBase
	{
		public NewObjectStateHandler()
		{
		}

		/// <summary>
		/// Handler of Modified: Commit, Delete and Rollback go to the handler of the state the edit
		/// started from. For example, an edit of a loaded object has PendingState Commited, so
		/// Delete runs the delete of a Commited object.
		/// </summary>
		public override bool Commit(ObjectStateData stateData)
		{
			return ObjectStateManager.Instance.GetHandler(stateData.PendingState).Commit(stateData);
		}

		public override bool Delete(ObjectStateData stateData)
		{
			return ObjectStateManager.Instance.GetHandler(stateData.PendingState).Delete(stateData);
		}

		public override bool Modify(ObjectStateData stateData)
		{
			return true;
		}

		/// <summary>
		/// Undoes the edit through InternalReset and returns to PendingState.
		/// </summary>
		public override bool Reset(ObjectStateData stateData)
		{
			DoInternalReset(stateData);
			stateData.CurrentState = stateData.PendingState;
			return true;
		}

		public override bool Rollback(ObjectStateData stateData)
		{
			return ObjectStateManager.Instance.GetHandler(stateData.PendingState).Rollback(stateData);
		}

		/// <summary>
		/// Saves through InternalSave and makes the object Uncommited, so the next Commit runs
		/// InternalCommit.
		/// </summary>
		public override bool Save(ObjectStateData stateData)
		{
			DoInternalSave(stateData);
			stateData.PendingState = ObjectState.Uncommited;
			stateData.CurrentState = stateData.PendingState;
			return true;
		}
	}

	internal class LoadObjectStateHandler : ObjectStateHandlerBase
	{
		public LoadObjectStateHandler()
		{
		}

		/// <summary>
		/// Handler of New: this is the only place where InternalLoad is called, and all markers
		/// become Commited.
		/// </summary>
		public override bool Load(ObjectStateData State)
		{
			DoInternalLoad(State);
			State.CommitedState = ObjectState.Commited;
			State.PendingState = State.CommitedState;
			State.CurrentState = State.PendingState;
			return true;
		}

		/// <summary>
		/// A New object becomes Modified while PendingState stays New.
		/// </summary>
		public override bool Modify(ObjectStateData State)
		{
			State.CurrentState = ObjectState.Modified;
			return true;
		}
	}

	/// <summary>
	/// 对象状态数据
	/// </summary>
	internal class ObjectStateData
	{
		internal DataObject DataObject;
		internal ObjectState CommitedState;
		internal ObjectState PendingState;
		internal ObjectState CurrentState;

		/// <summary>
		/// Every marker starts as New, so at first only Load and Modify succeed.
		/// </summary>
		public ObjectStateData(DataObject dataObject)
		{
			DataObject = dataObject;
			CommitedState = ObjectState.New;
			PendingState = ObjectState.New;
			CurrentState = ObjectState.New;
		}
	}

	/// <summary>
	/// 对象状态管理器
	/// </summary>
	internal partial class ObjectStateManager
	{
		internal ObjectStateHandlerBase[] Handlers;

		public ObjectStateManager()
		{
			Handlers = new ObjectStateHandlerBase[5];
			Handlers[(int)ObjectState.New] = new LoadObjectStateHandler();
			Handlers[(int)ObjectState.Uncommited] = new ExistingObjectStateHandler();
			Handlers[(int)ObjectState.Modified] = new NewObjectStateHandler();
			Handlers[(int)ObjectState.Commited] = new DeleteObjectStateHandler();
			Handlers[(int)ObjectState.Deleted] = new UncommitedObjectStateHandler();
		}

		/// <summary>
		/// The handler of a state: Handlers is indexed by the state's value
		/// (New: Load, Uncommited: Existing, Modified: New, Commited: Delete, Deleted: Uncommited)
		/// </summary>
		internal ObjectStateHandlerBase GetHandler(ObjectState state)
		{
			return Handlers[(int)state];
		}

		private ObjectStateHandlerBase GetHandler(ObjectStateData stateData)
		{
			return GetHandler(stateData.CurrentState);
		}

		public static bool Commit(ObjectStateData stateData)
		{
			return Instance.GetHandler(stateData).Commit(stateData);
		}

		public static bool Delete(ObjectStateData stateData)
		{
			return Instance.GetHandler(stateData).Delete(stateData);
		}

		public static bool Load(ObjectStateData stateData)
		{
			return Instance.GetHandler(stateData).Load(stateData);
		}

		public static bool Modify(ObjectStateData stateData)
		{
			return Instance.GetHandler(stateData).Modify(stateData);
		}

		public static bool Reset(ObjectStateData stateData)
		{
			return Instance.GetHandler(stateData).Reset(stateData);
		}

		public static bool Rollback(ObjectStateData stateData)
		{
			return Instance.GetHandler(stateData).Rollback(stateData);
		}

		public static bool Save(ObjectStateData stateData)
		{
			return Instance.GetHandler(stateData).Save(stateData);
		}

		public static readonly ObjectStateManager Instance = new ObjectStateManager();
	}

	internal class ExistingObjectStateHandler : ModifiedObjectStateHandler
	{
		public ExistingObjectStateHandler()
		{
		}

		/// <summary>
		/// Handler of Uncommited, also reached from Deleted. The object commits through
		/// InternalCommit and the markers become Commited, but a Deleted CurrentState is kept.
		/// Example: Delete of a Commited object sets Pending to Uncommited and Current to Deleted;
		/// Commit then arrives here, and the object stays Deleted.
		/// </summary>
		public override bool Commit(ObjectStateData State)
		{
			DoInternalCommit(State);
			State.CommitedState = ObjectState.Commited;
			State.PendingState = State.CommitedState;
			if(State.CurrentState != ObjectState.Deleted)
			{
				State.CurrentState = State.PendingState;
			}
			return true;
		}

		/// <summary>
		/// Delete of a saved object keeps PendingState as Uncommited, so a following Commit or
		/// Rollback on the Deleted object comes back to this handler.
		/// </summary>
		public override bool Delete(ObjectStateData State)
		{
			DoInternalDelete(State);
			State.CurrentState = ObjectState.Deleted;
			return true;
		}

		/// <summary>
		/// Reset of a saved object keeps the saved changes; only Rollback undoes them.
		/// </summary>
		public override bool Reset(ObjectStateData State)
		{
			return true;
		}

		/// <summary>
		/// Undoes through InternalRollback and returns to CommitedState. That is Commited for a
		/// loaded object, or New for one that was created, saved and never committed.
		/// </summary>
		public override bool Rollback(ObjectStateData State)
		{
			DoInternalRollback(State);
			State.PendingState = State.CommitedState;
			State.CurrentState = State.PendingState;
			return true;
		}
	}
}
