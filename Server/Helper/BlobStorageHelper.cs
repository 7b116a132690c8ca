/*
 * Persists a list of strings as a HighScores XML document and reads it back. Save and Load choose
 * the backing store from useLocalStorage. The local store is a file with the given name in the
 * current user's Desktop folder. Errors are caught and written to the supplied TraceSource instead
 * of being thrown, and a failed load returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using Server.Data;

namespace Server.Helper
{
	public class BlobStorageHelper
	{
		/// <summary>
		/// Nothing in this class locks on this object, so callers that need exclusive access to the
		/// file must take the lock themselves.
		/// </summary>
		public static object BlobLockObject = new object();

		private const string ConnectionString = "DefaultEndpointsProtocol=https;AccountName=eltazo;AccountKey=<storage-account-key>";
		private const string ContainerName = "eltazo";

		public static void Save(string fileName, List<string> entries, TraceSource traceSource, bool useLocalStorage)
		{
			if(useLocalStorage)
			{
				SaveLocal(fileName, entries, traceSource);
			}
			else
			{
				SaveToBlobStorage(fileName, entries, traceSource);
			}
		}

		public static List<string> Load(string fileName, TraceSource traceSource, bool useLocalStorage)
		{
			if (useLocalStorage)
			{
				return LoadLocal(fileName, traceSource);
			}
			else
			{
				return LoadFromBlobStorage(fileName, traceSource);
			}
		}

		private static void SaveLocal(string fileName, List<string> entries, TraceSource traceSource)
		{
			try
			{
				var folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

				var filePath = Path.Combine(folderPath, fileName);
				// FileMode.Create truncates an existing file, so each save replaces the whole
				// previous list.
				using (var fs = new FileStream(filePath, FileMode.Create))
				{
					var serializer = new XmlSerializer(typeof(HighScores));
					serializer.Serialize(fs, new HighScores { Entries = entries });
					fs.Close();
				}
			}
			catch (Exception e)
			{
				// A failed save is only traced, and the caller gets no signal that the entries
				// were not written.
				traceSource.TraceEvent(TraceEventType.Error, 0, "Error in BlobStorageHelper SaveLocal.\n" + e);
			}
		}

		private static List<string> LoadLocal(string fileName, TraceSource traceSource)
		{
			try
			{
				var folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				var filePath = Path.Combine(folderPath, fileName);
				// OpenOrCreate makes an empty file when none exists, so a first load on a fresh
				// machine reaches the length check below instead of failing.
				using (var fs = new FileStream(filePath, FileMode.OpenOrCreate))
				{
					// An empty stream holds no XML root element, so deserializing it would throw;
					// returning an empty list here keeps a new file from being logged as an error.
					if (fs.Length == 0)
					{
						return new List<string>();
					}

					var serializer = new XmlSerializer(typeof(HighScores));
					var entries = ((HighScores)serializer.Deserialize(fs)).Entries;
					fs.Close();

					return entries;
				}
			}
			catch (Exception e)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Error in BlobStorageHelper LoadLocal.\n" + e);
				// Malformed XML also ends up here, so callers cannot tell a corrupt file from an
				// empty one.
				return new List<string>();
			}
		}

		private static void SaveToBlobStorage(string fileName, List<string> entries, TraceSource traceSource)
		{
			throw new NotImplementedException("Save to blob storage.");
		}

		private static List<string> LoadFromBlobStorage(string fileName, TraceSource traceSource)
		{
			throw new NotImplementedException("Load from blob storage");
		}
	}
}
