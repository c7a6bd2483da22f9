/*
 * Uploads a file from the app's local storage as an S3 object, using the client and key built by
 * AmazonDownloader's helpers.
 */
using System.IO;
using System.Threading.Tasks;
using Amazon.S3;
using Amazon.S3.Model;
using PCLStorage;

namespace Crocs_World_Construction_Kit
{
    /// <summary>
    /// Stores a file of the local storage as an S3 object.
    /// </summary>
    class AmazonUploader
    {
        public async Task sendMyFileToS3(string localFileName, string bucketName, string directory, string fileName)
        {
            // The client is disposed only after the awaited put finishes.
            using (AmazonS3Client client = AmazonDownloader.CreateClient())
            {
                PutObjectRequest request = new PutObjectRequest();
                request.BucketName = bucketName;
                request.Key = AmazonDownloader.GetKey(directory, fileName);
                // localFileName is taken relative to the local storage folder.
                request.FilePath = Path.Combine(FileSystem.Current.LocalStorage.Path, localFileName);
                await client.PutObjectAsync(request);
            }
        }
    }
}
