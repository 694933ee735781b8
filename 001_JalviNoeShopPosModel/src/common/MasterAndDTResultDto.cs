/*
 * Adds one typed master object and a DataTable to ResponseDto's success fields.
 */
using System.Data;

namespace JalviNo.eShop.PosModel.common
{
    public class MasterAndDTResultDto<T> : ResponseDto
    {
        public T master { get; set; }

        public DataTable dataTable { get; set; }
    }
}
