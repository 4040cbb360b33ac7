internal class be
{
    public be()
    {
    }
}
