/*
 * WCF contract for updates: CheckUpdate returns a list of FileInfo entries for a serial, and
 * GetFile returns file contents as a byte array, each with a Result status. Both also have a
 * Begin/End async pair that WCF maps to the same operation as the synchronous form.
 */
using System.ServiceModel;
using System.Collections.Generic;

namespace Minolin.Client.Definition
{
    [ServiceContract(Namespace = "http://www.vendor.example/client")]
    public interface IMinolinUpdateService
    {
        [OperationContract]
        Result CheckUpdate(string serial, out List<FileInfo> files);

        [OperationContract(AsyncPattern = true)]
        System.IAsyncResult BeginCheckUpdate(string serial, System.AsyncCallback callback, object asyncState);

        Result EndCheckUpdate(out List<FileInfo> files, System.IAsyncResult result);

        [OperationContract]
        Result GetFile(string serial, out byte[] fileContent);

        [OperationContract(AsyncPattern = true)]
        System.IAsyncResult BeginGetFile(string serial, System.AsyncCallback callback, object asyncState);

        Result EndGetFile(out byte[] fileContent, System.IAsyncResult result);
    }
}
