/*
 * Wraps ApiService for the data requests made by DataService. The constructor stores the URL,
 * device id, debug flag and timeout, then creates one ApiService. GetSecureString and
 * PutSecureString first call TestConnection, a POST with a fixed 15 000 timeout. Only if that
 * returns true do they post the request to the method of the same name through "Passthrough",
 * using the stored timeout. They return the server's DTO or, on any failure, a new DTO.
 */
using System;
using PubAutoPosLib.MODEL.Data;
using PubAutoPosLib.Helper;
using PubAutoPosLib.MODEL;
using Newtonsoft.Json;
using PubAutoPosLib.WebApi;

namespace PubAutoPosLib.BLL
{
    /// <summary>
    /// Web Api 基本功能
    /// </summary>
    public class WebApiBLL
    {

        private string ServerUrl { get; set; }
        private string PosId { get; set; }
        private bool IsDebug { get; set; }
        private int TimeOut { get; set; }

        public ApiService _apiService;

        public WebApiBLL()
        { }

        public WebApiBLL(string _serverUrl, string _posId, bool _isDebug = false, int _timeOut = 30000)
        {
            this.ServerUrl = _serverUrl;
            this.PosId = _posId;
            this.IsDebug = _isDebug;
            this.TimeOut = _timeOut;

            // The field is still null in a new object, so an ApiService is always created here,
            // with LogHelper.Debug passed as its logging callback.
            this._apiService = (_apiService == null) ? new ApiService(this.ServerUrl, this.PosId, LogHelper.Debug) : this._apiService;
        }

        /// <summary>
        /// 测试网络连通性
        /// </summary>
        /// <returns>Bool</returns>
        public bool TestConnection()
        {
            try
            {
                // The 15 * 1000 timeout is fixed and ignores TimeOut. Any exception is logged and
                // reported as false.
                return this._apiService.Post<bool>("TestConnection", null, "", "", 15 * 1000, false);
            }
            catch (Exception ex)
            {
                LogHelper.Debug(string.Format("WebApi连接TestConnection方法异常：{0}", ex), this.IsDebug);
                return false;
            }
        }

        public DataTransResponseDTO GetSecureString(DataRequstGet req)
        {
            DataTransResponseDTO dataTransResponse = new DataTransResponseDTO();
            try
            {
                // Every data call costs an extra connectivity round trip first. If the test
                // returns false, the new DTO is returned without any logging.
                if (this.TestConnection())
                {
                    DataTransResponseDTO rsp = this._apiService.Create("GetSecureString", "Passthrough")
                                                 .SetTimeout(this.TimeOut)
                                                 .AddPostData<DataRequstGet>(req, true)
                                                 .Result<DataTransResponseDTO>();
                    // A null result is replaced by the new DTO, so callers of this method never
                    // receive null.
                    if (rsp != null)
                        dataTransResponse = rsp;
                    return dataTransResponse;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Debug(string.Format("WebApi连接GetSecureString方法异常：{0}", ex), this.IsDebug);
            }
            return dataTransResponse;
        }

        public DataTransResponseDTO PutSecureString(DataRequstPut req)
        {
            DataTransResponseDTO ret = new DataTransResponseDTO();
            try
            {
                // Same sequence as GetSecureString: connectivity test first, then the posted
                // request with the stored timeout, and a new DTO for any failure.
                if (this.TestConnection())
                {
                    DataTransResponseDTO rsp = this._apiService.Create("PutSecureString", "Passthrough")
                                                                           .SetTimeout(this.TimeOut)
                                                                           .AddPostData<DataRequstPut>(req, true)
                                                                           .Result<DataTransResponseDTO>();
                    if (rsp != null)
                        ret = rsp;
                    return ret;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Debug(string.Format("WebApi连接PutSecureString方法异常：{0}", ex), this.IsDebug);
            }
            return ret;
        }

    }
}
