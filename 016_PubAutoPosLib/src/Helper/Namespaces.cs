// DataService 与 LicenseService 引用的命名空间(其中没有它们要用的类型)
namespace PubAutoPosLib.Helper.Data { }
namespace PubAutoPosLib.Helper.License { }
