/*
 * Deletes a file through the file wrapper, pausing and retrying when the delete throws, either on
 * the caller's thread or on a thread-pool task. Both entry points share TryToDelete, which counts
 * attempts and rethrows the error on the fifth failure.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ElsaFen.LANDENEX.Domain.Wrappers;

namespace ElsaFen.LANDENEX.Domain.Files
{
    public class DeleteFileService : IDeleteFileService
    {
        private readonly IFileWrapper _fileWrapper;

        /// <summary>
        /// Milliseconds to block between failed attempts; Create uses 2000, so a file that never
        /// deletes costs four pauses, 8 seconds, before the fifth error is rethrown.
        /// </summary>
        private readonly int _deleteFileRetrySleepTime;

        public static IDeleteFileService Create()
        {
            return new DeleteFileService(new FileWrapper(), 2000);
        }

        public DeleteFileService(IFileWrapper fileWrapper, int deleteFileRetrySleepTime)
        {
            _fileWrapper = fileWrapper;
            _deleteFileRetrySleepTime = deleteFileRetrySleepTime;
        }

        public void DeleteFileAsync(string filePath)
        {
            // Returns at once; the deletion and its retries run on a thread-pool task that is not
            // awaited here.
            Task.Run(() => DeleteFile(filePath));
        }

        public void DeleteFile(string filePath)
        {
            var deleted = false;
            var retryCount = 0;
            do
            {
                retryCount++;
                deleted = TryToDelete(filePath, retryCount);
            } while (!deleted);
        }

        private bool TryToDelete(string filePath, int retryCount)
        {
            try
            {
                _fileWrapper.Delete(filePath);
                return true;
            }
            catch (Exception)
            {
                if (retryCount == 5)
                {
                    throw;
                }
                Thread.Sleep(_deleteFileRetrySleepTime);
                return false;
            }
        }
    }
}
