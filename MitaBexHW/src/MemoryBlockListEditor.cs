using System.Collections.Generic;
using System.ComponentModel.Design;

namespace MitaBex.HW
{
    /// <summary>
    /// Property grid editor of a PLC's memory block list: add, remove and edit blocks in the collection dialog.
    /// </summary>
    public class MemoryBlockListEditor : CollectionEditor
    {
        public MemoryBlockListEditor() : base(typeof(List<IPLC.MemoryBlock>))
        {
        }

        protected override System.Type CreateCollectionItemType() => typeof(IPLC.MemoryBlock);
    }
}
