using System;
using System.Data;
using System.Linq;
using NHibernate.Exceptions;
using NHibernate.Linq;
using DataException = NHibernate.Exceptions.DataException;

namespace NHibernate.BusinessObjects.Locking
{
	/// <summary>
	/// Locking information for a single business object.
	/// </summary>
	internal static class BusinessObjectLocking
	{
		/// <summary>
		/// Gets the locking state of the specified <see cref="BusinessObject"/>.
		/// </summary>
		/// <returns>
		/// The current state of the <see cref="BusinessObject"/>.
		/// </returns>
		public static BusinessObjectLockInfo GetState(BusinessObject bo)
		{
			try
			{
				using (var session = GetLockSession(bo))
				using (var transaction = session.BeginTransaction(IsolationLevel.Serializable))
				{
					try
					{
						var userLock = BuildLockOwner(bo);

						Lock objectLock = bo.ObjectLock;
						if (objectLock != null)
						{
							try
							{
								session.Lock(objectLock, LockMode.Upgrade);
								session.Update(objectLock);
							}
							catch (StaleObjectStateException)
							{
								// lock has been deleted or updated when we tried to attach it
								objectLock = null;
							}
						}

						if (objectLock == null)
						{
							objectLock = session.Query<Lock>().Where(lockItem => lockItem.ObjectId == bo.Id).FirstOrDefault();
						}

						if (objectLock == null)
						{
							if (bo.ObjectLock == null)
							{
								// no lock was known -> object is unlocked
								return new BusinessObjectLockInfo(ELockingState.Unlocked);
							}

							// lock was known -> object is deleted
							bo.ObjectLock = null;
							return new BusinessObjectLockInfo(ELockingState.Deleted);
						}

						var otherUser = objectLock.LockedBy;
						DateTime? otherLockTime = objectLock.LockedAt;

						if (objectLock.LockedBy != userLock)
						{
							// locked by other user
							bo.ObjectLock = null;
							return new BusinessObjectLockInfo(ELockingState.NoOwner, otherUser, otherLockTime);
						}

						// locked by current user
						bo.ObjectLock = objectLock;
						return new BusinessObjectLockInfo(ELockingState.Locked, otherUser, otherLockTime);
					}
					finally
					{
						transaction.Commit();
						session.Close();
					}
				}
			}
			catch (DataException ex)
			{
				throw new BusinessException(bo.Session, EBusinessError.FatalError, ex.Message, ex);
			}
			catch (Exception ex)
			{
				throw new BusinessException(bo.Session, EBusinessError.Document, "Caught unhandled exception.", ex);
			}
		}

		/// <summary>
		/// Tests if the <see cref="BusinessObject" /> is locked be the current user.
		/// </summary>
		/// <exception cref="BusinessException">The business object is locked by another user. The error code is <see cref="EBusinessError.AccessDenied"/>.</exception>
		public static void TestLock(BusinessObject bo)
		{
			if (bo.ObjectLock == null)
			{
				return;
			}

			using (var session = GetLockSession(bo))
			{
				using (var tx = session.BeginTransaction(IsolationLevel.Serializable))
				{
					try
					{
						string otherUser;
						var user = BuildLockOwner(bo);

						switch (LockedBy(session, bo, out otherUser))
						{
							case ELockingState.Locked:
								if (user.Equals(otherUser, StringComparison.InvariantCultureIgnoreCase))
								{
									// current document is already locked
									return;
								}

								// mirrored lock but database lock exists
								bo.ObjectLock = null;
								throw new BusinessException(bo.Session, EBusinessError.AccessDenied, "Business object has been locked by another user.");

							case ELockingState.Unlocked:
								// lock document and commit
								var newLock = new Lock { LockedBy = user, LockedAt = DateTime.UtcNow, ObjectId = bo.Id };
								session.Save(newLock);

								bo.ObjectLock = newLock;
								return;

							default:
								// somebodys else lock
								throw new BusinessException(bo.Session, EBusinessError.AccessDenied, "Business object has been locked by another user.");
						}
					}
					finally
					{
						tx.Commit();
						session.Close();
					}
				}
			}
		}

		private static ELockingState LockedBy(ISession lockSession, IBusinessObject bo, out string user)
		{
			try
			{
				user = null;
				Lock lockObject = GetLockFromDatabase(lockSession, bo.Id);
				if (lockObject == null)
				{
					return ELockingState.Unlocked;
				}

				user = lockObject.LockedBy;

				return ELockingState.Locked;
			}
			catch (DataException ex)
			{
				throw new BusinessException(bo.Session, EBusinessError.FatalError, ex.Message, ex);
			}
			catch (Exception ex)
			{
				throw new BusinessException(bo.Session, EBusinessError.Document, "Caught unhandled exception.", ex);
			}
		}

		/// <summary>
		///  Releases the lock on specified <see cref="BusinessObject" />.
		/// </summary>
		/// <exception cref="BusinessException">The business object is locked by another user. The error code is <see cref="EBusinessError.AccessDenied"/>.</exception>
		public static ELockingState ReleaseLock(BusinessObject bo)
		{
			try
			{
				using (var session = GetLockSession(bo))
				{
					using (var transaction = session.BeginTransaction(IsolationLevel.Serializable))
					{
						try
						{
							var user = BuildLockOwner(bo);

							var lockEntry = GetLockFromDatabase(session, bo.Id);
							if (lockEntry == null)
							{
								// not locked
								return ELockingState.Unlocked;
							}

							if (lockEntry.LockedBy != user)
							{
								// locked by other user
								return ELockingState.Unlocked;
							}

							session.Delete(lockEntry);
							session.Flush();
							return ELockingState.Unlocked;
						}
						finally
						{
							transaction.Commit();
							session.Close();

							bo.ObjectLock = null;
						}
					}
				}
			}
			catch (DataException ex)
			{
				throw new BusinessException(bo.Session, EBusinessError.FatalError, ex.Message, ex);
			}
			catch (Exception ex)
			{
				throw new BusinessException(bo.Session, EBusinessError.Document, "Caught unhandled exception.", ex);
			}
		}

		public static IBusinessObjectLockInfo TryGetLock(BusinessObject bo, bool takeOver)
		{
			try
			{
				using (var lockSession = GetLockSession(bo))
				{
					Lock lockEntry;
					using (var transaction = lockSession.BeginTransaction(IsolationLevel.Serializable))
					{
						try
						{
							var user = BuildLockOwner(bo);
							var now = DateTime.UtcNow;

							// try to get lock
							var lockInformation = GetState(bo);
							if (lockInformation.State == ELockingState.Locked ||
							    lockInformation.State == ELockingState.NoOwner)
							{
								// database lock exists
								if (lockInformation.LockedBy == user)
								{
									// locked by current user
									lockEntry = GetLockFromDatabase(lockSession, bo.Id);
									lockEntry.LockedAt = now;
									bo.ObjectLock = lockEntry;
									transaction.Commit();
									return new BusinessObjectLockInfo(ELockingState.Locked, lockInformation.LockedBy, lockInformation.LockedAt);
								}

								if (takeOver == false)
								{
									// locked by other user and we don't want to take lock over
									return new BusinessObjectLockInfo(ELockingState.LockDenied, lockInformation.LockedBy, lockInformation.LockedAt);
								}

								// locked by other user and we want to take lock over
								// -> retrieve the existing entry and take ownership
								lockEntry = GetLockFromDatabase(lockSession, bo.Id);
								lockEntry.ObjectId = bo.Id;
								lockEntry.LockedBy = user;
								lockEntry.LockedAt = now;
								bo.ObjectLock = lockEntry;
								transaction.Commit();
								return new BusinessObjectLockInfo(ELockingState.Locked, user, now);
							}

							// lock not existing -> create new lock
							lockEntry = new Lock { LockedBy = user, LockedAt = DateTime.UtcNow, ObjectId = bo.Id };

							lockSession.Save(lockEntry);
							transaction.Commit();

							// Database may not be updated yet, so to avoid NHibernate failing the
							// subsequent save or update operation, we simply evict the lock from the
							// lock session.
							// Thereby we force a new update to the identical lock entry.
							lockSession.Evict(lockEntry);
						}
						catch (Exception)
						{
							bo.ObjectLock = null;
							transaction.Rollback();

							return new BusinessObjectLockInfo(ELockingState.LockDenied);
						}
						finally
						{
							lockSession.Close();
						}
					}

					bo.ObjectLock = lockEntry;
					return new BusinessObjectLockInfo(ELockingState.Locked, lockEntry.LockedBy, lockEntry.LockedAt);
				}
			}
			catch (DataException ex)
			{
				throw new BusinessException(bo.Session, EBusinessError.FatalError, ex.Message, ex);
			}
			catch (Exception ex)
			{
				throw new BusinessException(bo.Session, EBusinessError.Document, "Caught unhandled exception.", ex);
			}
		}

		/// <summary>
		/// Builds the lock owner identifier from the local computer name
		/// and the user name of the currently authenticated user.
		/// </summary>
		/// <returns>
		/// Combination of local computer name and user name for the current user.
		/// </returns>
		internal static string BuildLockOwner(BusinessObject bo)
		{
			var info = bo.SessionImpl.InternalDocument.ConnectionInfo;

			var user = info.User;
			if (String.IsNullOrEmpty(user))
			{
				user = Environment.UserDomainName + "\\" + Environment.UserName;
			}

			return Environment.MachineName + ":" + user;
		}

		#region lock internals

		private static ISession GetLockSession(BusinessObject bo)
		{
			return bo.SessionImpl.SessionFactory.OpenSession();
		}

		/// <summary>
		/// Gets a lock for an <see cref="BusinessObject"/> entity from the 
		/// persistent storage.
		/// </summary>
		/// <returns>
		/// Loaded lock entity, or null if no lock is set.
		/// </returns>
		/// <remarks>
		/// Will convert the lock to be persistable.
		/// </remarks>
		private static Lock GetLockFromDatabase(ISession session, Guid id)
		{
			var lockSet = session.Query<Lock>().Where(lockItem => lockItem.ObjectId == id).FirstOrDefault();
			if (lockSet != null)
			{
				session.Lock(lockSet, LockMode.Upgrade);
			}

			return lockSet;
		}

		#endregion
	}
}
