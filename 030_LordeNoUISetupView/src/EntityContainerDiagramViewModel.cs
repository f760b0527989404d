/*
 * Groups entity diagram view models under a display name that the supplied delegate produces on
 * every read of Name; Unsubscribe forwards to each entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class EntityContainerDiagramViewModel : NotifyBase
    {
        private readonly Func<string> m_GetDisplayNameFunc;

        public EntityContainerDiagramViewModel(IEnumerable<EntityDiagramViewModel> entities, Func<string> getDisplayNameFunc)
        {
            m_GetDisplayNameFunc = getDisplayNameFunc;
            // Copied to an array so the sequence is enumerated once and later changes to the
            // source are not seen.
            Entities = entities.ToArray();
        }

        [Obsolete("For WPF Designer Use only")]
        public EntityContainerDiagramViewModel()
        {
            // The designer name is the first ten characters of the type name plus " Design", for
            // example "EntityCont Design" for this class.
            m_GetDisplayNameFunc = () => GetType().Name.Substring(0, 10) + " Design";
            Entities = new EntityDiagramViewModel[] {new EntityDiagramViewModel(), new EntityDiagramViewModel(), new EntityDiagramViewModel()};
        }

        public virtual void Unsubscribe()
        {
            foreach (EntityDiagramViewModel entity in Entities)
            {
                entity.Unsubscribe();
            }
        }

        public string Name
        {
            get { return m_GetDisplayNameFunc(); }
        }

        public IEnumerable<EntityDiagramViewModel> Entities { get; private set; }
    }
}
