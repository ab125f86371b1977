namespace SoltaRio
{
    public class Lisense
    {
        private string _Product;
        public string Product
        {
            get { return _Product; }
            set { _Product = value; }
        }
        private string _Plan;
        public string Plan
        {
            get { return _Plan; }
            set { _Plan = value; }
        }
        private string _email_id;
        public string email_id
        {
            get { return _email_id; }
            set { _email_id = value; }
        }
        private string _machine_id;
        public string machine_id
        {
            get { return _machine_id; }
            set { _machine_id = value; }
        }
        private string _serial_no;
        public string serial_no
        {
            get { return _serial_no; }
            set { _serial_no = value; }
        }
        private string _start_date;
        public string start_date
        {
            get { return _start_date; }
            set { _start_date = value; }
        }
        private string _expire_date;
        public string expire_date
        {
            get { return _expire_date; }
            set { _expire_date = value; }
        }
        private string _signature;

        public string signature
        {
            get { return _signature; }
            set { _signature = value; }
        }
        private string _STATUS;

        public string STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }
        
        private string _OffLineKey;
        public string OffLineKey
        {
            get { return _OffLineKey; }
            set { _OffLineKey = value; }
        }
    }
}
