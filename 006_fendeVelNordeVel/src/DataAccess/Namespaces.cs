// 以下命名空间只出现在 using 中，其成员均未被使用.
namespace fendeVel.DTO { }
namespace fendeVel.ISheetAppService.Request { }
namespace fendeVel.NordeVel.DataEntities.Requests { }
namespace fendeVel.Infrastructure.CodeTemplates { }
namespace fendeVel.Infrastructure.Exceptions { }
