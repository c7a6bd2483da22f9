using System;
using System.IO;
using System.Threading.Tasks;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using PCLStorage;

namespace Crocs_World_Construction_Kit
{
    /// <summary>
    /// Fetches an S3 object into a file of the local storage.
    /// </summary>
    class AmazonDownloader
    {
        /// <summary>
        /// The S3 client of the level storage. The environment variable CWCK_SERVER_URL, the same
        /// server that urlAWS names, replaces Amazon's S3 endpoint.
        /// </summary>
        public static AmazonS3Client CreateClient()
        {
            string serviceURL = Environment.GetEnvironmentVariable("CWCK_SERVER_URL");
            AmazonS3Config config = new AmazonS3Config();
            if (serviceURL != null)
            {
                config.ServiceURL = serviceURL;
                config.ForcePathStyle = true;
            }
            else
            {
                config.RegionEndpoint = RegionEndpoint.EUCentral1;
            }
            return new AmazonS3Client(new AnonymousAWSCredentials(), config);
        }

        public static string GetKey(string directory, string fileName)
        {
            return string.IsNullOrEmpty(directory) ? fileName : directory + "/" + fileName;
        }

        /// <summary>
        /// Returns true when the object was stored in localFileName, false when it could not be
        /// fetched; a failed download leaves no file behind.
        /// </summary>
        public async Task<bool> getMyFileFromS3(string localFileName, string bucketName, string directory, string fileName)
        {
            string path = Path.Combine(FileSystem.Current.LocalStorage.Path, localFileName);
            try
            {
                using (AmazonS3Client client = CreateClient())
                using (GetObjectResponse response = await client.GetObjectAsync(bucketName, GetKey(directory, fileName)))
                using (Stream file = File.Create(path))
                {
                    await response.ResponseStream.CopyToAsync(file);
                }
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("S3 download of " + fileName + " failed: " + e.Message);
                File.Delete(path);
                return false;
            }
        }
    }
}
