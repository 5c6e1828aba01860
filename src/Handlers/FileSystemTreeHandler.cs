/*
 * Answers directory-listing requests in two passes. The first reply lists the files with their
 * sizes and the subdirectories with a UInt64.MaxValue placeholder, and is sent at once. A
 * background task then computes each subdirectory's size and sends the same FileList again with
 * real sizes. Listings waiting for sizes are queued under m_fileListQueueLock, and the head of the
 * queue is the one being estimated. A new request starts estimation only when it is the sole
 * entry. Each task's continuation dequeues the head and starts the next entry, and a disconnect
 * drops waiting entries but keeps the head.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Alphaleonis.Win32.Filesystem;
using Google.Protobuf;
using NLog;

using SystemMigrator.Message;

namespace SystemMigrator.Handlers
{
    public class FileSystemTreeHandler : IMessageHandler
    {
        public event SendMessageEventHandler SendMessage;

        public List<MessageId> HandledMessages()
        {
            return new List<MessageId>() { MessageId.FileListRequest };
        }

        public string Name()
        {
            return GetType().Name;
        }

        public void OnClientConnected()
        {

        }

        public void OnClientDisconnected()
        {
            lock (m_fileListQueueLock)
            {
                // The head is being estimated and its continuation removes it, so only the waiting
                // entries are dropped.
                FileList running = m_fileListQueue.Count > 0 ? m_fileListQueue.Peek() : null;
                m_fileListQueue.Clear();
                if (running != null)
                    m_fileListQueue.Enqueue(running);
            }
        }

        public void OnMessageReceived(Message.Message message)
        {
            try
            {
                if (message.Id == MessageId.FileListRequest)
                {
                    FileListRequest request = FileListRequest.Parser.ParseFrom(message.Payload);

                    // Normalizing the trailing backslash keeps response.Path in one form, for
                    // example "C:\Data" becomes "C:\Data\", for enumeration and for matching the
                    // two replies.
                    if (!request.DirPath.EndsWith("\\"))
                        request.DirPath += "\\";
                    
                    logger.Info("File list request for path: {0}", request.DirPath);

                    FileList response = new FileList();
                    response.Path = request.DirPath;
                    // Both enumerations catch and log their own exceptions, so a partly readable
                    // directory still gets a reply.
                    EnumerateFiles(response);
                    EnumerateDirectories(response);

                    Message.Message msg = new Message.Message(MessageId.FileList);
                    using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                    {
                        response.WriteTo(stream);
                        msg.Payload = stream.ToArray();
                    }
                    // The first reply goes out before queuing, so the client gets the listing
                    // without waiting for directory sizes.
                    SendMessage(msg);

                    lock (m_fileListQueueLock)
                    {
                        m_fileListQueue.Enqueue(response);
                        // A count of 1 means no estimation is running. Otherwise the running
                        // task's continuation reaches this entry later. Enqueuing and checking
                        // inside one lock keeps a continuation from missing it.
                        if (m_fileListQueue.Count == 1)
                            EstimateDirectorySize(response);
                    }
                }
                else
                {
                    logger.Error("Unhandled message type: {0}", message.Id);
                }
            }
            catch (Google.Protobuf.InvalidProtocolBufferException ex)
            {
                logger.Error("Error while trying to parse a message [{0}], payload: {1}", ex.Message, BitConverter.ToString(message.Payload));
            }
        }
        
        private static void EnumerateFiles(FileList response)
        {
            try
            {
                // SkipReparsePoints keeps links and junctions from being followed, and
                // ContinueOnException skips unreadable entries instead of ending the enumeration.
                DirectoryEnumerationOptions enumOptions = DirectoryEnumerationOptions.Files | DirectoryEnumerationOptions.SkipReparsePoints | DirectoryEnumerationOptions.ContinueOnException;

                foreach (FileSystemEntryInfo file in Directory.EnumerateFileSystemEntryInfos<FileSystemEntryInfo>(response.Path, "*", enumOptions))
                {
                    try
                    {
                        // Files is keyed by file name. The inner catch stops one failing entry,
                        // such as a rejected key, from ending the loop.
                        response.Files.Add(file.FileName, (ulong)file.FileSize);
                    }
                    catch(Exception ex)
                    {
                        logger.Warn("Exception while file enumeration: {0}", ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Warn("Exception while file enumeration: {0}", ex.ToString());
            }
        }

        private static void EnumerateDirectories(FileList response)
        {
            try
            {
                DirectoryEnumerationOptions enumOptions = DirectoryEnumerationOptions.Folders | DirectoryEnumerationOptions.SkipReparsePoints | DirectoryEnumerationOptions.ContinueOnException;
                
                foreach (FileSystemEntryInfo dir in Directory.EnumerateFileSystemEntryInfos<FileSystemEntryInfo>(response.Path, "*", enumOptions))
                {
                    // The UInt64.MaxValue placeholder stays in the first reply and is overwritten
                    // by the estimation task.
                    response.Directories.Add(dir.FileName, UInt64.MaxValue); // MaxValue = size not estimated
                }
            }
            catch (Exception ex)
            {
                logger.Warn("Exception while directory enumeration: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Mutates the same response object that was already sent. ContinueWith with default
        /// options runs whether the task completes or faults, so a failed estimation still advances
        /// the queue.
        /// </summary>
        private void EstimateDirectorySize(FileList response)
        {
            logger.Info("Starting directory size estimation: {0}", response.Path);
            Task.Run(() =>
            {
                DirectoryEnumerationOptions enumOptions = DirectoryEnumerationOptions.Folders | DirectoryEnumerationOptions.SkipReparsePoints | DirectoryEnumerationOptions.ContinueOnException;
                // Subdirectories are enumerated from disk again, not taken from
                // response.Directories.
                foreach (FileSystemEntryInfo dir in Directory.EnumerateFileSystemEntryInfos<FileSystemEntryInfo>(response.Path, "*", enumOptions))
                {
                    long size = 0;

                    #region First method - using scripting objects
                    dynamic scriptObject = null;
                    try
                    {
                        // First method - use scripting object
                        // Get Type from CLSID
                        Type scriptObjectType = Type.GetTypeFromCLSID(new Guid("0D43FE01-F093-11CF-8940-00A0C9054228"));
                        scriptObject = Activator.CreateInstance(scriptObjectType);

                        dynamic objFolder = scriptObject.GetFolder(dir.FullPath);
                        size = (long)objFolder.Size;
                        
                    }
                    catch (Exception)
                    {
                        #endregion
                        logger.Debug("Scripting exception, manual estimation required: {0}", dir);
                        // Second method - go thru files
                        DirectoryEnumerationOptions fileEnumOptions = DirectoryEnumerationOptions.Files | DirectoryEnumerationOptions.SkipReparsePoints | DirectoryEnumerationOptions.ContinueOnException | DirectoryEnumerationOptions.Recursive;
                        // The recursive file enumeration is summed in parallel, so the shared
                        // total is updated with Interlocked.Add.
                        Parallel.ForEach(Directory.EnumerateFileSystemEntryInfos<FileSystemEntryInfo>(dir.FullPath, "*", fileEnumOptions), (file) =>
                        {
                            try { Interlocked.Add(ref size, file.FileSize); }
                            catch (Exception e) { logger.Warn("Exception {0} during disk analyze: {1}", e.GetType(), e.Message); }
                            
                        });
                    }
                    finally
                    {
                        //Release com object
                        if (scriptObject != null)
                            Marshal.ReleaseComObject(scriptObject);
                    }

                    // The indexer overwrites the placeholder, or adds the entry if the directory
                    // was not in the first listing. A long total converts to ulong unchanged for
                    // non-negative sizes.
                    response.Directories[dir.FileName] = (ulong)size;
                    logger.Debug("Directory: {0}, Size: {1}", dir.FileName, size);
                }

                Message.Message msg = new Message.Message(MessageId.FileList);
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    response.WriteTo(stream);
                    msg.Payload = stream.ToArray();
                }
                // The second message repeats the same Path with updated sizes, so the client can
                // match it to the first reply.
                SendMessage(msg);
                logger.Info("Directory size estimation finished, sending response");
            }).ContinueWith((task) => {
                lock (m_fileListQueueLock)
                {
                    try
                    {
                        // The head is this task's response, because a disconnect keeps the head.
                        // The catch covers an unexpectedly empty queue.
                        m_fileListQueue.Dequeue();
                    }
                    catch (InvalidOperationException)
                    {
                        logger.Warn("FileList Queue is empty");
                    }
                    if (m_fileListQueue.Count > 0)
                    {
                        // Called while the lock is held, which is safe because the lock is
                        // reentrant and EstimateDirectorySize only schedules a task and returns.
                        EstimateDirectorySize(m_fileListQueue.Peek());
                    }
                    else
                    {
                        logger.Debug("No more estimation work left");
                    }
                }
            } );
        }

        /// <summary>
        /// Listings waiting for size estimation; the head is the one currently being estimated.
        /// </summary>
        Queue<FileList> m_fileListQueue = new Queue<FileList>();
        object m_fileListQueueLock = new object();

        static Logger logger = LogManager.GetCurrentClassLogger();
    }
}
