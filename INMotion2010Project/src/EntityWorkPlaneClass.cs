/*
 * Work-plane entity type that only passes its object through to EntityBaseClass.
 */
using Inventor;

namespace INMotion2010Project
{
    public class EntityWorkPlaneClass : EntityBaseClass
    {
        public EntityWorkPlaneClass(object _entity) :
            base(_entity)
        {
        }
    }
}
