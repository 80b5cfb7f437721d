# Try input for the recorder console: sends two group telegrams as IP routing indications to the
# routing multicast group on this machine (loopback interface): 1.1.1 -> 1/1/1 "On" (DPT 1.001) and
# 1.1.1 -> 1/2/3 21 °C (DPT 9.001). Usage: python3 send-telegrams.py [port]
import socket, sys
port = int(sys.argv[1]) if len(sys.argv) > 1 else 3671
def routing_indication(src, dst, tpdu):
    cemi = bytes([0x29, 0x00, 0xBC, 0xE0]) + src.to_bytes(2, 'big') + dst.to_bytes(2, 'big') + bytes([len(tpdu) - 1]) + bytes(tpdu)
    return bytes([0x06, 0x10, 0x05, 0x30]) + (6 + len(cemi)).to_bytes(2, 'big') + cemi
s = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
s.setsockopt(socket.IPPROTO_IP, socket.IP_MULTICAST_IF, socket.inet_aton('127.0.0.1'))
s.sendto(routing_indication(0x1101, 0x0901, [0x00, 0x81]), ('224.0.23.12', port))
s.sendto(routing_indication(0x1101, 0x0A03, [0x00, 0x80, 0x0C, 0x1A]), ('224.0.23.12', port))
