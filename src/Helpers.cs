/*
 * Namespaces and types that the model files import by name. MHighBolt and MJointPlate name these
 * helper classes in their usings without calling members of them, so they stay empty.
 */
namespace Commons { public static class MMath { } }
namespace eDraw { public static class MDraw { } public static class MCell { } }
namespace Part { public static class MDimStyle { } }
namespace eCommon { public static class CFabrication { } }
namespace obsaNex
{
    /// <summary>
    /// 连接数据
    /// </summary>
    public class MConnectData { }

    /// <summary>
    /// 耳板 (MainModel keeps one; no member of it is called yet)
    /// </summary>
    public class MEarPlate : BaseModel { }
}
namespace obsaNex.Profiles
{
    /// <summary>
    /// 型钢截面 (MainModel keeps one; no member of it is called yet)
    /// </summary>
    public class MSectionProfile : BaseModel { }

    /// <summary>
    /// 异形截面 (MainModel keeps one; no member of it is called yet)
    /// </summary>
    public class MShapedSection : BaseModel { }
}
