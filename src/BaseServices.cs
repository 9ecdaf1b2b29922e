/*
 * Declares an empty generic service interface, parameterized by entity type.
 */
namespace DORDEBEXWCS_Core.BaseServices;

public interface IService<TEntity> { }
