/*
 * Holds one arbitrary object as an entity, set at construction and replaceable later through the
 * Entity property, for subclasses to wrap.
 */
namespace INMotion2010Project
{
	public abstract class EntityBaseClass
    {
        private object m_entity;
        public object Entity
        {
            get
            {
                return m_entity;
            }
            set
            {
                m_entity = value;
            }
        }

        public EntityBaseClass(object _entity)
        {
            m_entity = _entity;
        }
    }
}
