namespace UltraWave_Suite.Persistency.Model.Filters
{
    /// <summary>
    /// The orders PersistenceFacade.Get can return rows in.
    /// </summary>
    public enum OrderBy
    {
        node_id,
        node_order,
        node_id_and_node_order
    }

    /// <summary>
    /// A condition or order added to a query by example.
    /// </summary>
    public abstract class Filter
    {
    }

    /// <summary>
    /// Orders the rows.
    /// </summary>
    public class OrderFilter : Filter
    {
        public OrderBy Order { get; private set; }

        public OrderFilter(OrderBy Order)
        {
            this.Order = Order;
        }
    }

    /// <summary>
    /// Keeps the rows whose node id is in the list.
    /// </summary>
    public class NodeIDListFilter : Filter
    {
        public string[] NodeIDs { get; private set; }

        public NodeIDListFilter(string[] NodeIDs)
        {
            this.NodeIDs = NodeIDs ?? new string[0];
        }
    }

    /// <summary>
    /// Keeps the rows whose uid is in the list.
    /// </summary>
    public class GuidListFilter : Filter
    {
        public string[] Guids { get; private set; }

        public GuidListFilter(string[] Guids)
        {
            this.Guids = Guids ?? new string[0];
        }
    }
}
