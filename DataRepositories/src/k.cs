namespace Data.Repositories
{
    /// <summary>
    /// Record stored by the repository that names it; it holds only its key.
    /// </summary>
    public class k
    {
        private long _id;
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
