/**
@class CircleBuffer
@brief 内存池|创建一个固定大小环形缓冲区
创建的时候指定大小 超过队列大小则会丢弃
*/

public class CircleBuffer<T> where T : class
{
    private int nCapacity;
    private int nFront;
    //队头
    private int nTail;
    //队尾
    private object oLock = new object();
    private T[] pBuffer;

    public CircleBuffer()
    {
    }

    /// <summary>
    /// Must run before In or Out, which index the array created here; a capacity of zero or less is
    /// refused.
    /// </summary>
    public bool Init(int capacity)
    {
        if (capacity <= 0)
            return false;
        nCapacity = capacity;
        pBuffer = new T[nCapacity];
        return true;
    }

    public bool In(T val)
    {
        lock (oLock)
        {
            // One slot always stays empty to tell full from empty, so capacity 4 holds at most 3
            // items and capacity 1 holds none.
            if (IsFull())
            {
                DebugLogManager.Log("缓冲区已满");
                return false;
            }

            // nFront is the write position here and nTail the read position.
            pBuffer[nFront] = val;
            nFront = (nFront + 1) % nCapacity;
            return true;
        }
    }

    public bool Out(ref T val)
    {
        lock (oLock)
        {
            if (IsEmpty())
                return false;
            // The slot is not cleared after reading, so the buffer still refers to the item.
            val = pBuffer[nTail];
            nTail = (nTail + 1) % nCapacity;
            return true;
        }
    }

    public bool IsEmpty()
    {
        return nTail == nFront;
    }

    public bool IsFull()
    {
        return (nFront + 1) % nCapacity == nTail;
    }
}
