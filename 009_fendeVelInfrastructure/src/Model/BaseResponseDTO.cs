/*
 * Response envelopes. success defaults to true in the base constructor, and message carries text.
 * The generic subclasses add either one data item or a list of items.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace fendeVel.Infrastructure.Model
{
    public class BaseResponseDTO
    {
        public BaseResponseDTO()
        {
            this.success = true;
        }
        public bool success { get; set; }

        public string message { get; set; }
    }
    public class BaseOneResponseDTO<T> : BaseResponseDTO
    {
        public BaseOneResponseDTO() : base() { }

        public T data { get; set; }
    }

    public class BaseListResponseDTO<T> : BaseResponseDTO
    {
        public BaseListResponseDTO() : base() { }

        public IList<T> data { get; set; }
    }
}
