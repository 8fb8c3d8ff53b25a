/*
 * Concrete entity holder that passes any object straight to the base constructor.
 */
namespace INMotion2010Project
{
	public class EntityEdgeClass : EntityBaseClass
    {
        public EntityEdgeClass(object _entity) : base(_entity)
        {
        }
    }
}
